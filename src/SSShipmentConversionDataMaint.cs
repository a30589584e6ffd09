/*
 * Collects everything about one shipment into a dictionary keyed by SSMappingKey, whose values are
 * lists of string-keyed dictionaries built by GetRowsAsDictionary, for use in field mapping.
 * Callers pass either a shipment type and number or an already loaded SOShipment, and both paths
 * end in GetShipment. The other views take their parameters from the current shipment, through
 * Optional or Current. For that reason GetShipment sets Shipment.Current before selecting
 * anything. Stock items are read per line by making each line current in turn.
 */
using System.Collections.Generic;
using System.Linq;
using PX.Common;
using PX.Data;
using PX.Data.BQL.Fluent;
using PX.Objects.CR;
using PX.Objects.IN;
using PX.Objects.SO;

namespace DorriDor
{
   public class SSShipmentConversionDataMaint : PXGraph<SSShipmentConversionDataMaint, SOShipment>
   {
      #region Views
      [PXViewName("Shipment")]
      public PXSelect<SOShipment,
         Where<SOShipment.shipmentType, Equal<Required<SOShipment.shipmentType>>,
         And<SOShipment.shipmentNbr, Equal<Required<SOShipment.shipmentNbr>>>>>
         Shipment;


      [PXViewName("Document Details")]
      public PXSelect<SOShipLine,
               Where<SOShipLine.shipmentType, Equal<Optional<SOShipment.shipmentType>>,
               And<SOShipLine.shipmentNbr, Equal<Optional<SOShipment.shipmentNbr>>>>>
               ShipmentLines;

      [PXViewName("Customer")]
      public PXSelect<BAccount,
         Where<BAccount.bAccountID,
            Equal<Optional<SOShipment.customerID>>>>
         BAccount;

      [PXViewName("Shipping Contact")]
      public PXSelect<SOContact,
         Where<SOContact.contactID, Equal<Current<SOShipment.shipContactID>>>>
         ShippingContact;

      [PXViewName("Shipping Address")]
      public PXSelect<SOAddress,
         Where<SOAddress.addressID, Equal<Current<SOShipment.shipAddressID>>>>
         ShippingAddress;

      [PXViewName("Stock Item")]
      public PXSelect<InventoryItem,
         Where<InventoryItem.inventoryID, Equal<Optional<SOShipLine.inventoryID>>>>
         StockItem;

      [PXViewName("Warehouse")]
      public PXSelect<INSite,
         Where<INSite.siteID, Equal<Optional<SOShipment.siteID>>>>
         Warehouse;
      #endregion


      #region Constructor
      /// <summary>
      /// Loads a timestamp if the graph has none yet.
      /// </summary>
      public SSShipmentConversionDataMaint()
      {
         if (TimeStamp == null)
         {
            SelectTimeStamp();
         }
      }
      #endregion

      /// <summary>
      /// The shipment must exist, because GetShipment reads its number without a null check.
      /// </summary>
      public Dictionary<SSMappingKey, List<Dictionary<string, object>>> GetEntity(string entityType,
         string entityNbr)
      {
         SOShipment entity = Shipment.SelectSingle(entityType, entityNbr);
         return this.GetShipment(entity);
      }
      public Dictionary<SSMappingKey, List<Dictionary<string, object>>> GetEntity(SOShipment entity)
      {
         return this.GetShipment(entity);
      }

      private Dictionary<SSMappingKey, List<Dictionary<string, object>>> GetShipment(SOShipment entity)
      {
         Dictionary<SSMappingKey, List<Dictionary<string, object>>> entityResults =
            new Dictionary<SSMappingKey, List<Dictionary<string, object>>>();
         // Setting Current first is required: the Optional and Current parameters in the other
         // views read the shipment type, number, customer, contact, address and site from it.
         this.Shipment.Current = entity;
         string shipmentNumber = entity.ShipmentNbr;
         // All top-level sections share the shipment number as their key, so the entity name is
         // what tells them apart.
         entityResults.Add(new SSMappingKey("Shipment", shipmentNumber),
            Shipment.Cache.GetRowsAsDictionary(
               this.Shipment.Select(entity.ShipmentType, entity.ShipmentNbr)
            ));
         entityResults.Add(new SSMappingKey("Document Details", shipmentNumber),
            ShipmentLines.Cache.GetRowsAsDictionary(ShipmentLines.Select()));
         entityResults.Add(new SSMappingKey("Customer", shipmentNumber),
            this.BAccount.Cache.GetRowsAsDictionary(this.BAccount.Select()));
         entityResults.Add(new SSMappingKey("Shipping Contact", shipmentNumber),
            this.ShippingContact.Cache.GetRowsAsDictionary(this.ShippingContact.Select()));
         entityResults.Add(new SSMappingKey("Shipping Address", shipmentNumber),
            this.ShippingAddress.Cache.GetRowsAsDictionary(this.ShippingAddress.Select()));
         entityResults.Add(new SSMappingKey("Warehouse", shipmentNumber),
            this.Warehouse.Cache.GetRowsAsDictionary(this.Warehouse.Select()));
            // Each line is made current so that StockItem's Optional inventoryID resolves to that
            // line's item. Each line gets its own Stock Item entry keyed by its line number, so an
            // item shipped on two lines appears twice.
            foreach (PXResult<SOShipLine> result in ShipmentLines.Select())
            {
               SOShipLine shipLine = result;
               this.ShipmentLines.Current = shipLine;
               entityResults.Add(new SSMappingKey("Stock Item", shipLine.LineNbr),
                  this.StockItem.Cache.GetRowsAsDictionary(this.StockItem.Select()));
            }
            return entityResults;
         }
   }
}
