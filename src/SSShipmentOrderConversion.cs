/*
 * Turns shipments into DorriDor order objects and picks the page of shipments to export.
 * PrepareAssemblyRequest gets the exportable shipments, counts the pages they fill and trims the
 * list to the requested page. AssembleOrderList then maps each shipment with the Shipment field
 * mappings, read once from the mapping graph, and the per-shipment values from the conversion data
 * graph. It also adds freight values kept on the shipment's extension.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PX.Data;
using PX.Objects.SO;

namespace DorriDor
{
    public class SSShipmentOrderConversion : ISSOrderConversion<SOShipment>
    {
        private readonly SSShipmentConversionDataMaint _orderAssembler;
        public readonly SSMappingMaint _mappingMaint;
        private PXGraph ssShipmentConversionDataMaint;
        /// <summary>
        /// Both constructors set _orderAssembler and _mappingMaint, which AssembleOrderList
        /// depends on; each creates its own mapping graph.
        /// </summary>
        public SSShipmentOrderConversion(SSShipmentConversionDataMaint graph)
        {
            _orderAssembler = graph;
            _mappingMaint = PXGraph.CreateInstance<SSMappingMaint>();
        }
        public SSShipmentOrderConversion(PXGraph ssShipmentConversionDataMaint) : this(ssShipmentConversionDataMaint as SSShipmentConversionDataMaint)
        {
            this.ssShipmentConversionDataMaint = ssShipmentConversionDataMaint;
        }
        public List<SSOrder> AssembleOrderList(ISSAssembleRequest<SOShipment> request)
        {
            var mapper = new SSDynamicOrderMapper("Shipment");
            var Shipments = new List<SSOrder>();
            // Mapping lists keyed by "Shipment" are read once per call and reused for every
            // shipment in the loop.
            var acumappings = _mappingMaint.AcuMappingDtls.Select("Shipment").FirstTableItems.ToList();
            var ssMappings = _mappingMaint.SSMappingDtls.Select("Shipment").FirstTableItems.ToList();
            var mappings = _mappingMaint.MappingDtls.Select("Shipment").FirstTableItems.ToList();

            foreach (var entity in request.Entities)
            {
                // The single mapper is reused, so its values are replaced for each shipment before
                // the Map calls read them.
                mapper.MappingValues = _orderAssembler.GetEntity(entity);

                // Premium freight amount and freight price come from SSSOShipmentExt; the
                // null-conditional reads yield null when the extension is absent, and
                // FreightAmountSource is passed as the shipment holds it.
                SSOrder Shipment = mapper.MapOrder(entity.ShipmentNbr, entity.GetExtension<SSSOShipmentExt>()?.UsrSSPremiumFreightAmount, mappings, ssMappings, acumappings, entity.GetExtension<SSSOShipmentExt>()?.UsrSSFreightPrice, entity.FreightAmountSource);
                if (Shipment != null)
                {
                    // Customer is assigned before BillTo and ShipTo because both are stored on it.
                    Shipment.Customer = mapper.MapCustomer(entity.ShipmentNbr, mappings, ssMappings, acumappings);
                    // A customer that failed its mapping leaves the shipment out, as below, before its addresses are set.
                    if (Shipment.Customer == null) continue;
                    Shipment.Customer.BillTo = mapper.MapBillTo(entity.ShipmentNbr, mappings, ssMappings, acumappings);
                    Shipment.Customer.ShipTo = mapper.MapShipTo(entity.ShipmentNbr, mappings, ssMappings, acumappings);
                    Shipment.Items = mapper.MapItems(entity.ShipmentNbr, mappings, ssMappings, acumappings);
                    // A shipment is added only when customer, both addresses and items are all
                    // non-null; any other shipment is skipped without error.
                    if (Shipment.Customer == null || Shipment.Customer.BillTo == null || Shipment.Customer.ShipTo == null ||
                        Shipment.Items == null)
                        continue;
                    Shipments.Add(Shipment);
                }
            }
            return Shipments;
        }
        /// <summary>
        /// Sets pageCount for the caller: 0 for no shipments, otherwise the number of pages of
        /// maxOrdersOnPage. maxOrdersOnPage must be above zero, since zero with shipments present
        /// throws DivideByZeroException in the decimal division.
        /// </summary>
        public ISSAssembleRequest<SOShipment> PrepareAssemblyRequest(SSOrderResponseAssemblyInq graph, int maxOrdersOnPage,
                                                                  ref int pageCount)
        {
            var entities = SSEntityHelper.GetShipmentsForExport(graph);

            var entitiesCount = entities.Count;

            // Example: 41 shipments at 20 per page is 2.05, rounded up to 3 pages.
            if (entitiesCount == 0)
                pageCount = 0;
            else
                pageCount = (int)Math.Ceiling((decimal)entitiesCount / maxOrdersOnPage);
            // Only a multi-page result whose requested page is not past the last is cut; otherwise
            // all shipments are sent. Page 3 of the example skips 40 and takes the one remaining
            // shipment. A missing Page reads as 0, and the negative Skip count behaves as 0, which
            // yields the first page.
            if (pageCount > 1 && !(graph.Filter.Current.Page.GetValueOrDefault() > pageCount))
            {
                entities = entities
                    .Skip((graph.Filter.Current.Page.GetValueOrDefault() - 1) * maxOrdersOnPage)
                    .Take(maxOrdersOnPage)
                    .ToList();
            }
            var request = new SSShipmentResponseAssembleRequest
            {
                Filter = graph.Filter.Current,
                Entities = entities
            };
            return request;
        }
    }
}
