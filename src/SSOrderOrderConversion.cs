/*
 * Turns sales orders into DorriDor order objects and picks the page of orders to export.
 * PrepareAssemblyRequest fetches the exportable orders, counts the pages they fill and trims the
 * list to the requested page. AssembleOrderList then maps each order in that request. It uses the
 * Order field mappings, read once from the mapping graph, and the per-order values supplied by the
 * conversion data graph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PX.Data;
using PX.Objects.SO;
using PX.SM;

namespace DorriDor
{
    public class SSOrderOrderConversion : ISSOrderConversion<SOOrder>
    {
        private readonly SSOrderConversionDataMaint _orderAssembler;
        public readonly SSMappingMaint _mappingMaint;
        private PXGraph ssOrderConversionDataMaint;
        /// <summary>
        /// Both constructors set _orderAssembler and _mappingMaint, both of which
        /// AssembleOrderList reads; each also creates its own mapping graph.
        /// </summary>
        public SSOrderOrderConversion(SSOrderConversionDataMaint orderAssembler)
        {
            _orderAssembler = orderAssembler;

            _mappingMaint = PXGraph.CreateInstance<SSMappingMaint>();
        }
        public SSOrderOrderConversion(PXGraph ssOrderConversionDataMaint) : this(ssOrderConversionDataMaint as SSOrderConversionDataMaint)
        {
            this.ssOrderConversionDataMaint = ssOrderConversionDataMaint;
        }
        /// <summary>
        /// Builds one SSOrder per entity and then attaches customer, bill-to, ship-to and items in
        /// that order. Customer is assigned first because BillTo and ShipTo are stored on it.
        /// </summary>
        public List<SSOrder> AssembleOrderList(ISSAssembleRequest<SOOrder> request)
        {
            var mapper = new SSDynamicOrderMapper("Order");
            var orders = new List<SSOrder>();
            // The three mapping lists, keyed by "Order", are read once per call and shared by
            // every order in the loop.
            var acuMappingFields = _mappingMaint.AcuMappingDtls.Select("Order").FirstTableItems.ToList();
            var ssMappingFields = _mappingMaint.SSMappingDtls.Select("Order").FirstTableItems.ToList();
            var mappings = _mappingMaint.MappingDtls.Select("Order").FirstTableItems.ToList();
            foreach (var entity in request.Entities)
            {
                // The same mapper serves every order, so its values are replaced for each entity
                // before any Map call reads them.
                mapper.Mapping.MappingValues = _orderAssembler.GetEntity(entity);

                // Orders pass zero and no amount source as the two trailing freight arguments; the
                // shipment conversion fills these from the shipment.
                SSOrder order = mapper.MapOrder(entity.OrderNbr, entity.CuryPremiumFreightAmt, mappings, ssMappingFields, acuMappingFields, 0m, "");
                if (order != null)
                {
                    order.Customer = mapper.MapCustomer(entity.OrderNbr, mappings, ssMappingFields, acuMappingFields);
                    // A customer that failed its mapping leaves the order out, as below, before its addresses are set.
                    if (order.Customer == null) continue;
                    order.Customer.BillTo = mapper.MapBillTo(entity.OrderNbr, mappings, ssMappingFields, acuMappingFields);
                    order.Customer.ShipTo = mapper.MapShipTo(entity.OrderNbr, mappings, ssMappingFields, acuMappingFields);
                    order.Items = mapper.MapItems(entity.OrderNbr, mappings, ssMappingFields, acuMappingFields);
                    // An order is kept only when the customer, both addresses and the items all
                    // came back non-null; otherwise it is dropped and the loop moves on.
                    if (order.Customer == null || order.Customer.BillTo == null || order.Customer.ShipTo == null ||
                        order.Items == null)
                        continue;
                    orders.Add(order);
                }
            }
            return orders;
        }
        /// <summary>
        /// Sets pageCount for the caller: 0 when nothing is exportable, otherwise the number of
        /// pages of maxOrdersOnPage. maxOrdersOnPage must be positive, because zero with orders
        /// present makes the decimal division throw DivideByZeroException.
        /// </summary>
        public ISSAssembleRequest<SOOrder> PrepareAssemblyRequest(SSOrderResponseAssemblyInq graph, int maxOrdersOnPage,
                                                                  ref int pageCount)
        {
            var entities = SSEntityHelper.GetOrdersForExport(graph);

            var entitiesCount = entities.Count;

            // Example: 45 orders at 20 per page gives 45 / 20 = 2.25, rounded up to 3 pages.
            if (entitiesCount == 0)
                pageCount = 0;
            else
                pageCount = (int) Math.Ceiling((decimal) entitiesCount / maxOrdersOnPage);

            // The list is cut only when there is more than one page and the requested page is not
            // past the last one; otherwise every order goes into the request. Page is 1-based, so
            // in the example page 2 skips 20 and takes orders 21 to 40, and page 3 gets the last
            // 5. A missing Page reads as 0, and Skip treats the resulting negative count as 0, so
            // the first page is returned.
            if (pageCount > 1 && !(graph.Filter.Current.Page.GetValueOrDefault() > pageCount))
            {
                entities =
                    entities.Skip((graph.Filter.Current.Page.GetValueOrDefault() - 1) * maxOrdersOnPage)
                            .Take(maxOrdersOnPage)
                            .ToList();
            }

            var request = new SSOrderResponseAssembleRequest
            {
                Filter = graph.Filter.Current,
                Entities = entities
            };

            return request;
        }
    }
}
