/*
 * Builds the customer, ship-to, bill-to, order and line-item objects for one document. Each
 * builder fills an SSMapObjectRequest and passes it to a shared SSObjectMapper along with the
 * three mapping-detail lists. It then discards the result when the request comes back flagged as
 * failed. Line items come from rows cached in MappingValues, so that store must be filled before
 * MapItems runs. Each item also gets a weight unit from the settings record and, optionally, a
 * converted weight. The conversion factor is looked up once per mapper instance and reused for
 * every later item.
 */
using System.Collections.Generic;
using Serilog;
using DorriDor.Orders;
using PX.Objects.CS;
using System;
using System.Linq;
using PX.Objects.IN;
using PX.Data.BQL.Fluent;
using PX.Data.BQL;
using PX.Data;

namespace DorriDor
{
    public class SSDynamicOrderMapper
    {
        private readonly string _sourceEntityType;
        /// <summary>
        /// Stays null until the first weight conversion and is then kept for the life of the
        /// instance, so later items and documents reuse it. It is set to 1 when no conversion is
        /// found, so the warning is logged only once per instance.
        /// </summary>
        private decimal? _weightFactor;
        /// <summary>
        /// Reads and writes the mapper's own store, so replacing Mapping also replaces these
        /// values.
        /// </summary>
        internal Dictionary<SSMappingKey, List<Dictionary<string, object>>> MappingValues
        {
            get => Mapping.MappingValues;
            set => Mapping.MappingValues = value;
        }
        internal SSObjectMapper Mapping { get; set; }
        
        public SSDynamicOrderMapper(string entityType)
        {
            _sourceEntityType = entityType;
            Mapping = new SSObjectMapper();
        }

        internal SSCustomer MapCustomer(string orderNbr, List<SSMapping> MappingDtls, 
            List<SSDorriDorMappingField> SSMappingDtls, List<SSAcumaticaMappingField> AcuMappingDtls)
        {
            var customer = new SSCustomer();
            var mapCustomer = new SSMapObjectRequest() { EntityType = _sourceEntityType, 
                OrderNbr = orderNbr, Target = customer };
            customer = (SSCustomer)Mapping.Map(mapCustomer, MappingDtls, 
                SSMappingDtls, AcuMappingDtls);
            // After Map returns, the result is judged by the request's isFailed flag, not the
            // returned object, so the same request instance must be checked.
            if (mapCustomer.isFailed == true)
                customer = null;
            return customer;
        }

        internal SSShipTo MapShipTo(string orderNbr, List<SSMapping> MappingDtls, 
            List<SSDorriDorMappingField> SSMappingDtls, List<SSAcumaticaMappingField> AcuMappingDtls)
        {
            var shipTo = new SSShipTo();
            var mapShipTo = new SSMapObjectRequest() {  EntityType = _sourceEntityType,
                OrderNbr = orderNbr, Target = shipTo };
            shipTo = (SSShipTo)Mapping.Map(mapShipTo, MappingDtls,
                SSMappingDtls, AcuMappingDtls);
            if (mapShipTo.isFailed == true)
                shipTo = null;
            return shipTo;
        }

        internal SSBillTo MapBillTo(string orderNbr, List<SSMapping> MappingDtls, 
            List<SSDorriDorMappingField> SSMappingDtls, List<SSAcumaticaMappingField> AcuMappingDtls)
        {
            var billTo = new SSBillTo();
            var mapBillTo = new SSMapObjectRequest() { EntityType = _sourceEntityType,
                OrderNbr = orderNbr, Target = billTo };
            billTo = (SSBillTo)Mapping.Map(mapBillTo, MappingDtls,
                SSMappingDtls, AcuMappingDtls);
            if (mapBillTo.isFailed == true)
                billTo = null;
            return billTo;
        }

        /// <summary>
        /// The freight price and freight source have defaults of 0 and empty. They travel to Map
        /// only through the request, alongside the premium freight amount.
        /// </summary>
        internal SSOrder MapOrder(string orderNbr, decimal? PremiumFreightAmt, 
            List<SSMapping> MappingDtls, List<SSDorriDorMappingField> SSMappingDtls, 
            List<SSAcumaticaMappingField> AcuMappingDtls, decimal? FreightPrice = 0m, string FreightAmountSource = "")
        {
            var order = new SSOrder();
            var mapOrder = new SSMapObjectRequest() { EntityType = _sourceEntityType, OrderNbr = orderNbr
                , PremiumFreight = PremiumFreightAmt, FreightPrice = FreightPrice, FreightAmountSource = FreightAmountSource, Target = order };
            order = (SSOrder)Mapping.Map(mapOrder, MappingDtls,
                SSMappingDtls, AcuMappingDtls);
            if (mapOrder.isFailed == true)
                order = null;
            return order;
        }

        internal List<SSItem> MapItems(string orderNbr, List<SSMapping> MappingDtls, 
            List<SSDorriDorMappingField> SSMappingDtls, List<SSAcumaticaMappingField> AcuMappingDtls)
        {
            var orderItems = new List<SSItem>();
            // Produces one item per "Document Details" row stored under this document number, in
            // stored order.
            foreach (var soLine in MappingValues.GetValue(new SSMappingKey("Document Details", orderNbr)))
            {
                orderItems.Add(MapItem(soLine, orderNbr, MappingDtls, 
                    SSMappingDtls, AcuMappingDtls));
            }
            return orderItems;
        }

        private SSItem MapItem(Dictionary<string, object> soLine, string orderNbr, List<SSMapping> MappingDtls, 
            List<SSDorriDorMappingField> SSMappingDtls, List<SSAcumaticaMappingField> AcuMappingDtls)
        {
            var item = new SSItem();
            // When no rows are cached under the entity type and document number, an empty,
            // unmapped item is returned rather than null.
            var soLines = MappingValues.GetValue(new SSMappingKey(_sourceEntityType, orderNbr));
            if (soLines == null)
                return item;
            // Stock item rows are keyed by the line's LineNbr, not by the document number, and
            // only the first row's InventoryID is used.
            var inventoryId = (int)MappingValues.GetValue(new SSMappingKey("Stock Item"
                , soLine.GetValue("LineNbr"))).FirstOrDefault().GetValue("InventoryID");
            var lineNbr = (int)soLine.GetValue("LineNbr");
            var mapItem = new SSMapObjectRequest() { EntityType = _sourceEntityType, 
                OrderNbr = orderNbr, Target = item, InventoryId = inventoryId , LineNbr = lineNbr };
            item = (SSItem)Mapping.Map(mapItem, MappingDtls,
                    SSMappingDtls, AcuMappingDtls);
            // Options is cleared whatever the mapping produced, and the line id is always the
            // source line number.
            item.Options = null;         
            item.LineItemId = new CDATA(soLine.GetValue("LineNbr").ToString());
            var setup = Mapping._mappingMaint.Settings.SelectSingle();
            // With no settings record or no configured unit, the unit is NotDefined.
            item.WeightUnits = setup == null || setup.WeightUnit == null ? Units.NotDefined : GetWeightUnit(setup.WeightUnit);
            // Conversion runs before the failure check, so a failed item still triggers the factor
            // lookup before it is dropped.
            item.Weight = ConvertWeight(item.Weight, setup, orderNbr);
            if (mapItem.isFailed == true)
                item = null;
            return item;
        }

        /// <summary>
        /// Only the three unit names below are recognised, and any other text gives NotDefined.
        /// </summary>
        private Units GetWeightUnit(string weightUnit)
        {
            Units result = Units.NotDefined;
            switch (weightUnit)
            {
                case "Pounds":
                    result = Units.Pounds;
                    break;
                case "Ounces":
                    result = Units.Ounces;
                    break;
                case "Grams":
                    result = Units.Grams;
                    break;
            }

            return result;
        }

        private decimal ConvertWeight(decimal weight, SSSetup setup, string orderNbr)
        {
            // Returns the weight untouched when conversion is off or no target unit is set.
            if (setup?.ConvertWeight != true || string.IsNullOrEmpty(setup.WeightUnit))
                return weight;
            // Zero and negative weights become 0 without any factor lookup.
            if (weight <= 0)
                return 0;
            if (_weightFactor == null)
            {
                var fromWeightUom = Mapping._mappingMaint.CommonSetupView.SelectSingle()?.WeightUOM?.Trim();
                _weightFactor = GetWeightFactor(fromWeightUom, GetWeightUOMCandidates(setup.WeightUnit));
                if (_weightFactor == null)
                {
                    _weightFactor = 1;
                    // The request id is one more than the last logged id, or 1 when nothing has
                    // been logged yet. The document number goes into the sales order or shipment
                    // field depending on the export entity type.
                    var lastLog = Mapping._mappingMaint.LastLog.SelectSingle();
                    var log = new SSLoggerProperties () {
						    ActionName = "Export",
						    EntityType = setup.ExportEntityType,
						    RequestId = lastLog == null ? 1 : lastLog.RequestId.GetValueOrDefault() + 1 ,
						    SalesOrderNbr = setup.ExportEntityType == "Order" ? orderNbr : string.Empty,
						    ShipmentNbr = setup.ExportEntityType == "Shipment" ? orderNbr : string.Empty ,
						    ShipNotifyData = string.Empty
					    };
                    Mapping._logger.Warning(log, $"{setup.ExportEntityType} {orderNbr} - {fromWeightUom} to {setup.WeightUnit} - no global conversion found on the Units of Measure screen from the system weight UOM to the DorriDor weight unit; item weight exported without conversion.");
                }
            }
            // Example: a weight of 1.23456 with a factor of 16 gives 19.75296, which is rounded to
            // 19.7530.
            return Math.Round(weight * _weightFactor.Value, 4, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Tries each candidate code in order and returns the first usable factor. A candidate
        /// equal to the source unit gives 1. A direct global conversion uses its rate, inverted
        /// when it is marked "D". Otherwise a reverse conversion is used the opposite way, so a
        /// reverse multiply rate of 16 yields 1/16. Missing conversions and rates of zero or less
        /// are skipped. The method returns null when there is no source unit, no candidate list, or
        /// no match.
        /// </summary>
        private decimal? GetWeightFactor(string fromUom, string[] toUoms)
        {
            if (string.IsNullOrEmpty(fromUom) || toUoms == null)
                return null;
            foreach (string toUom in toUoms)
            {
                if (string.Equals(fromUom, toUom, StringComparison.OrdinalIgnoreCase))
                    return 1;
                INUnit rate = Mapping._mappingMaint.GlobalUnitConversion.Select(INUnitType.GlobalUnit, fromUom, toUom);
                if (rate != null && rate.UnitRate > 0)
                    return rate.UnitMultDiv == "D" ? 1 / rate.UnitRate : rate.UnitRate;
                INUnit inverse = Mapping._mappingMaint.GlobalUnitConversion.Select(INUnitType.GlobalUnit, toUom, fromUom);
                if (inverse != null && inverse.UnitRate > 0)
                    return inverse.UnitMultDiv == "D" ? inverse.UnitRate : 1 / inverse.UnitRate;
            }
            return null;
        }

        /// <summary>
        /// Any other unit name gives null, so the factor lookup fails and ConvertWeight falls back
        /// to 1 and logs the warning.
        /// </summary>
        private string[] GetWeightUOMCandidates(string weightUnit)
        {
            switch (weightUnit)
            {
                case "Pounds":
                    return SSConstants.PoundsUOMs;
                case "Ounces":
                    return SSConstants.OuncesUOMs;
                case "Grams":
                    return SSConstants.GramsUOMs;
                default:
                    return null;
            }
        }
        
    }

    /// <summary>
    /// Carries one mapping call's inputs to Map and brings back the failure flag. LineNbr and
    /// InventoryId are set only for items, and the freight fields only for the order.
    /// </summary>
    public class SSMapObjectRequest
    {
        public string EntityType { get; set; }
        public string OrderNbr { get; set; }
        public object Target { get; set; }
        public int? LineNbr { get; set; }
        public int? InventoryId { get; set; }
        public decimal? PremiumFreight { get; set; }
        /// <summary>
        /// The builders read this flag after Map returns and discard their result when it is true.
        /// </summary>
        public bool? isFailed { get; set; }
        public int? Iterator { get; set; }
        public string FreightAmountSource { get; set; }
        public decimal? FreightPrice { get; set; }
    }
}
