/*
 * Collects one shipment and its related records into a dictionary that maps an SSMappingKey (a
 * section name plus a shipment number, line number or line-and-item string) to rows turned into
 * field-name/value dictionaries. Most views take their parameters from Optional or Current values,
 * so GetShipment first makes the shipment current and then makes each shipment line current in
 * turn before selecting the rows that depend on them. Callers pass in an attributes cache keyed by
 * InventoryID. Reusing it across calls means each item's attribute rows are queried once, however
 * many lines or shipments use that item.
 */
using System.Collections.Generic;
using PX.Data;
using PX.Objects.CR;
using PX.Objects.CS;
using PX.Objects.IN;
using PX.Objects.SO;

namespace DorriDor
{
	public class SSShipmentConversionDataMaint : PXGraph<SSShipmentConversionDataMaint, SOShipment>
	{
        [PXViewName("Shipment")]
        public PXSelect<SOShipment, Where<SOShipment.shipmentType, Equal<Required<SOShipment.shipmentType>>, And<SOShipment.shipmentNbr, Equal<Required<SOShipment.shipmentNbr>>>>> Shipment;

        [PXViewName("Document Details")]
        public PXSelect<SOShipLine, Where<SOShipLine.shipmentType, Equal<Optional<SOShipment.shipmentType>>, And<SOShipLine.shipmentNbr, Equal<Optional<SOShipment.shipmentNbr>>>>> ShipmentLines;
        
        [PXViewName("Customer")]
        public PXSelect<BAccount, Where<BAccount.bAccountID, Equal<Optional<SOShipment.customerID>>>> BAccount;
        
        [PXViewName("Shipping Contact")]
        public PXSelect<SOContact, Where<SOContact.contactID, Equal<Current<SOShipment.shipContactID>>>> ShippingContact;
        
        [PXViewName("Shipping Address")]
        public PXSelect<SOAddress, Where<SOAddress.addressID, Equal<Current<SOShipment.shipAddressID>>>> ShippingAddress;
        
        [PXViewName("Stock Item")]
        public PXSelect<InventoryItem, Where<InventoryItem.inventoryID, Equal<Optional<SOShipLine.inventoryID>>>> StockItem;
        
        [PXViewName("Warehouse")]
        public PXSelect<INSite, Where<INSite.siteID, Equal<Optional<SOShipment.siteID>>>> Warehouse;
        
        [PXViewName("AttributesNew")]
        public PXSelectJoin<InventoryItem,
            InnerJoin<CSAnswers, On<InventoryItem.noteID, Equal<CSAnswers.refNoteID>>>,
            Where<InventoryItem.templateItemID, Equal<Required<InventoryItem.templateItemID>>>> attributes;

        public SSShipmentConversionDataMaint()
        {
            if (TimeStamp == null)
            {
                SelectTimeStamp();
            }
        }

        public Dictionary<SSMappingKey, List<Dictionary<string, object>>> GetEntity(string entityType, string entityNbr, Dictionary<int, List<Dictionary<string, object>>> attributesCache)
        {
            var entity = Shipment.SelectSingle(entityType, entityNbr);
            var rows = GetShipment(entity, attributesCache);
            return rows;
        }
        public Dictionary<SSMappingKey, List<Dictionary<string, object>>> GetEntity(SOShipment entity, Dictionary<int, List<Dictionary<string, object>>> attributesCache)
        {
            var rows = GetShipment(entity, attributesCache);
            return rows;
        }
        /// <summary>
        /// The section names used as keys match the PXViewName labels above, except the attribute
        /// rows, which go under "Attributes".
        /// </summary>
        private Dictionary<SSMappingKey, List<Dictionary<string, object>>> GetShipment(SOShipment entity, Dictionary<int, List<Dictionary<string, object>>> attributesCache)
        {
            var rows = new Dictionary<SSMappingKey, List<Dictionary<string, object>>>();

            // This must come before the selects below, because the lines, customer, contact,
            // address and warehouse views all read their parameters from the current shipment.
            Shipment.Current = entity;
            var entityNbr = entity.ShipmentNbr;
            rows.Add(new SSMappingKey("Shipment", entityNbr),
                    SSResultsetHelper.GetRowsAsDictionary(Shipment.Cache,
                        Shipment.Select(entity.ShipmentType, entity.ShipmentNbr)));

            rows.Add(new SSMappingKey("Document Details", entityNbr),
                SSResultsetHelper.GetRowsAsDictionary(ShipmentLines.Cache,
                    ShipmentLines.Select()));
            rows.Add(new SSMappingKey("Customer", entityNbr),
                           SSResultsetHelper.GetRowsAsDictionary(BAccount.Cache,
                               BAccount.Select()));
            rows.Add(new SSMappingKey("Shipping Contact", entityNbr),
                SSResultsetHelper.GetRowsAsDictionary(ShippingContact.Cache,
                    ShippingContact.Select()));
            rows.Add(new SSMappingKey("Shipping Address", entityNbr),
                SSResultsetHelper.GetRowsAsDictionary(ShippingAddress.Cache,
                    ShippingAddress.Select()));

            rows.Add(new SSMappingKey("Warehouse", entityNbr),
                    SSResultsetHelper.GetRowsAsDictionary(Warehouse.Cache,
                    Warehouse.Select()));

            // The lines are selected again here so that each one can be made current, and
            // StockItem then resolves to that line's item.
            foreach (var rowLine in ShipmentLines.Select())
            {
                var line = (SOShipLine)rowLine;
                ShipmentLines.Current = line;
                // Keying by LineNbr gives each line its own item entry, even when two lines share
                // an item.
                rows.Add(new SSMappingKey("Stock Item", line.LineNbr),
                       SSResultsetHelper.GetRowsAsDictionary(StockItem.Cache,
                           StockItem.Select()));
                var item = (InventoryItem)StockItem.Select();
                if (!attributesCache.ContainsKey(item.InventoryID.Value))
                {
                    StockItem.Current = item;
                    attributesCache.Add(item.InventoryID.Value,
                        SSResultsetHelper.GetRowsAsDictionary(attributes.Cache, attributes.Select(item.TemplateItemID)));
                }
                rows.Add(new SSMappingKey("Attributes", $"{line.LineNbr}-{item.InventoryID.ToString()}"),
                    attributesCache[item.InventoryID.Value]);
            }

           

            return rows;
        }
	}
}
