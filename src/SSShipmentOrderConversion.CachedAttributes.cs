using System;
using System.Collections.Generic;
using System.Linq;
using PX.Data;
using PX.Objects.SO;

namespace DorriDor
{
    /// <summary>
    ///     Implements the conversion functionality of Orders Order Response Processor to Shipment object.
    /// </summary>
    public class SSShipmentOrderConversion : ISSOrderConversion<SOShipment>
    {
        private readonly SSShipmentConversionDataMaint _orderAssembler;
        public readonly SSMappingMaint _mappingMaint;
        private PXGraph ssShipmentConversionDataMaint;

        public SSShipmentOrderConversion(SSShipmentConversionDataMaint graph)
        {
            _orderAssembler = graph;
            _mappingMaint = PXGraph.CreateInstance<SSMappingMaint>();
        }

        public SSShipmentOrderConversion(PXGraph ssShipmentConversionDataMaint) : this(ssShipmentConversionDataMaint as SSShipmentConversionDataMaint)
        {
            this.ssShipmentConversionDataMaint = ssShipmentConversionDataMaint;
        }

        /// <summary>
        ///     Converts the order response data to an Order object
        /// </summary>
        /// <param name="request">
        ///     Request data containing the filter and the <see cref="SOShipment" /> entities to convert.
        /// </param>
        /// <returns>Returns an Order object ready to be sent to Dorridor.</returns>
        public List<SSOrder> AssembleOrderList(ISSAssembleRequest<SOShipment> request)
        {
            var dynamicMapping = new SSDynamicOrderMapper(SSExportEntitesConstants.Shipment);
            var ssOrderList = new List<SSOrder>();

            // Create a dictionary of a collection of dictionaries, required for aggregating item fields
            var cachedEntities =
                new Dictionary<int, List<Dictionary<string, object>>>();

            var customizationMapping = _mappingMaint.AcuMappingDtls.Select(SSExportEntitesConstants.Shipment)
                .FirstTableItems.ToList();
            var fieldMapping = _mappingMaint.SSMappingDtls.Select(SSExportEntitesConstants.Shipment)
                .FirstTableItems.ToList();
            var ssMapping = _mappingMaint.MappingDtls.Select(SSExportEntitesConstants.Shipment)
                .FirstTableItems.ToList();

            foreach (var soOrder in request.Entities)
            {
                dynamicMapping.MappingValues = _orderAssembler.GetEntity(soOrder, cachedEntities);

                var soOrderToExport = dynamicMapping.MapOrder(soOrder.ShipmentNbr,
                    soOrder.GetExtension<SSSOShipmentExt>().UsrSSPremiumFreightAmount, ssMapping,
                    fieldMapping, customizationMapping);
                if (soOrderToExport == null) continue;

                soOrderToExport.Customer = dynamicMapping.MapCustomer(soOrder.ShipmentNbr, ssMapping, fieldMapping,
                    customizationMapping);
                if (soOrderToExport.Customer == null) continue;
                soOrderToExport.Customer.BillTo = dynamicMapping.MapBillTo(soOrder.ShipmentNbr, ssMapping,
                    fieldMapping, customizationMapping);
                soOrderToExport.Customer.ShipTo = dynamicMapping.MapShipTo(soOrder.ShipmentNbr, ssMapping,
                    fieldMapping, customizationMapping);
                soOrderToExport.Items = dynamicMapping.MapItems(soOrder.ShipmentNbr, ssMapping, fieldMapping,
                    customizationMapping);

                if (soOrderToExport.Customer == null || soOrderToExport.Customer.BillTo == null ||
                    soOrderToExport.Customer.ShipTo == null || soOrderToExport.Items == null)
                    continue;

                ssOrderList.Add(soOrderToExport);
            }

            return ssOrderList;
        }

        /// <summary>
        ///     Prepares the assembly request for Shipment entity
        /// </summary>
        /// <param name="graph">Response graph</param>
        /// <returns>Returns an assembly request with converted data.</returns>
        public ISSAssembleRequest<SOShipment> PrepareAssemblyRequest(SSOrderResponseAssemblyInq graph,
            int maxOrdersOnPage,
            ref int pageCount)
        {
            var shipmentList = SSEntityHelper.GetShipmentsForExport(graph);
            var shipmentCount = shipmentList.Count;
            if (shipmentCount == 0)
                pageCount = 0;
            else
                pageCount = (int)Math.Ceiling((decimal)shipmentCount / maxOrdersOnPage);
            if (pageCount > 1 && graph.Filter.Current.Page.GetValueOrDefault() <= pageCount)
                shipmentList = shipmentList.Skip((graph.Filter.Current.Page.GetValueOrDefault() - 1) * maxOrdersOnPage)
                    .Take(maxOrdersOnPage).ToList();

            var request = new SSShipmentResponseAssembleRequest()
            {
                Filter = graph.Filter.Current,
                Entities = shipmentList
            };

            return request;
        }
    }

    /// <summary>
    ///     Prepares an order request for Shipment entity
    ///     May be implemented by inheritors to include additional data.
    /// </summary>
    public class SSShipmentResponseAssembleRequest : ISSAssembleRequest<SOShipment>
    {
        public SSOrderFilter Filter { get; set; }
        public IEnumerable<SOShipment> Entities { get; set; }
    }
}
