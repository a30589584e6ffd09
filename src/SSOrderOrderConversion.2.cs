using System;
using System.Collections.Generic;
using System.Linq;
using PX.Data;
using PX.Objects.SO;

namespace DorriDor
{
    /// <summary>
    ///     Implements the conversion functionality of Orders Order Response Processor to Order object.
    /// </summary>
    public class SSOrderOrderConversion : ISSOrderConversion<SOOrder>
    {
        private readonly SSOrderConversionDataMaint _orderAssembler;
        public readonly SSMappingMaint _mappingMaint;
        private PXGraph ssOrderConversionDataMaint;

        public SSOrderOrderConversion(SSOrderConversionDataMaint orderAssembler)
        {
            _orderAssembler = orderAssembler;
            _mappingMaint = PXGraph.CreateInstance<SSMappingMaint>();
        }

        public SSOrderOrderConversion(PXGraph ssOrderConversionDataMaint)
        {
            this.ssOrderConversionDataMaint = ssOrderConversionDataMaint;
        }

        /// <summary>
        ///     Converts the order response data to an Order object
        /// </summary>
        /// <param name="request">
        ///     Request data containing the filter and the <see cref="SOOrder" /> entities to convert.
        /// </param>
        /// <returns>Returns an Order object ready to be sent to Dorridor.</returns>
        public List<SSOrder> AssembleOrderList(ISSAssembleRequest<SOOrder> request)
        {
            var dynamicMapping = new SSDynamicOrderMapper(SSExportEntitesConstants.Order);
            var ssOrderList = new List<SSOrder>();

            var customizationMapping = _mappingMaint.AcuMappingDtls.Select(SSExportEntitesConstants.Order)
                .FirstTableItems.ToList();
            var fieldMapping = _mappingMaint.SSMappingDtls.Select(SSExportEntitesConstants.Order)
                .FirstTableItems.ToList();
            var ssMapping = _mappingMaint.MappingDtls.Select(SSExportEntitesConstants.Order)
                .FirstTableItems.ToList();

            foreach (var soOrder in request.Entities)
            {
                dynamicMapping.Mapping.MappingValues = _orderAssembler.GetEntity(soOrder);

                var soOrderToExport = dynamicMapping.MapOrder(soOrder.OrderNbr, soOrder.CuryPremiumFreightAmt,
                    ssMapping, fieldMapping, customizationMapping);
                if (soOrderToExport == null) continue;

                soOrderToExport.Customer = dynamicMapping.MapCustomer(soOrder.OrderNbr, ssMapping, fieldMapping,
                    customizationMapping);
                soOrderToExport.Customer.BillTo = dynamicMapping.MapBillTo(soOrder.OrderNbr, ssMapping,
                    fieldMapping, customizationMapping);
                soOrderToExport.Customer.ShipTo = dynamicMapping.MapShipTo(soOrder.OrderNbr, ssMapping,
                    fieldMapping, customizationMapping);
                soOrderToExport.Items = dynamicMapping.MapItems(soOrder.OrderNbr, ssMapping, fieldMapping,
                    customizationMapping);

                if (soOrderToExport.Customer == null || soOrderToExport.Customer.BillTo == null ||
                    soOrderToExport.Customer.ShipTo == null || soOrderToExport.Items == null)
                    continue;

                ssOrderList.Add(soOrderToExport);
            }

            return ssOrderList;
        }

        /// <summary>
        ///     Prepares the assembly request for Order entity
        /// </summary>
        /// <param name="graph">Response graph</param>
        /// <returns>Returns an assembly request with converted data.</returns>
        public ISSAssembleRequest<SOOrder> PrepareAssemblyRequest(SSOrderResponseAssemblyInq graph, int maxOrdersOnPage,
            ref int pageCount)
        {
            var orderList = SSEntityHelper.GetOrdersForExport(graph);
            var orderCount = orderList.Count;
            if (orderCount == 0)
                pageCount = 0;
            else
                pageCount = (int)Math.Ceiling((decimal)orderCount / maxOrdersOnPage);
            if (pageCount > 1 && graph.Filter.Current.Page.GetValueOrDefault() <= pageCount)
                orderList = orderList.Skip((graph.Filter.Current.Page.GetValueOrDefault() - 1) * maxOrdersOnPage).Take(maxOrdersOnPage)
                    .ToList();

            // Create an assemble request containing the filter data as well as the entity data to be converted
            var request = new SSOrderResponseAssembleRequest()
            {
                Filter = graph.Filter.Current,
                Entities = orderList
            };

            return request;
        }
    }

    /// <summary>
    ///     Prepares an order request for Order entity
    ///     May be implemented by inheritors to include additional data.
    /// </summary>
    public class SSOrderResponseAssembleRequest : ISSAssembleRequest<SOOrder>
    {
        public SSOrderFilter Filter { get; set; }
        public IEnumerable<SOOrder> Entities { get; set; }
    }
}
