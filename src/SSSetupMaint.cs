/*
 * Maintains the single SSSetup settings record behind the DorriDor configuration screen. The
 * two FieldSelecting handlers turn shipVia and orderType into multi-select lists, filled from the
 * Carriers view and the active OrderTypes view. RowSelected then shows, hides and enables fields
 * according to ExportEntityType, NotifyOnShipmentDeletion and EnableDorriDorV2, and attaches
 * explanatory messages to fields. RowPersisting rejects a save when the settings contradict each
 * other. Changing EnableDorriDorV2 clears the stored V2 key, so the key has to be entered again
 * after each toggle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using PX.Data;
using PX.Data.BQL.Fluent;
using PX.Objects.CS;
using PX.Objects.SO;
using Serilog.Core;

namespace DorriDor
{
   public class SSSetupMaint : PXGraph<SSSetupMaint>
   {
      private readonly Logger _logger;

      public SSSetupMaint()
      {

         // The scope is disposed when the using block ends; only the resolved Logger object is
         // kept in the field.
         using (ILifetimeScope scope = SSDIContainer.Scope)
         {
               this._logger = scope.Resolve<ISSSimpleLogger>().Logger;
         }
      }

      public PXSelect<SSSetup> Setup;
      /// <summary>
      /// Every carrier, read-only; it feeds the shipVia choice list.
      /// </summary>
      public PXSelectReadonly<Carrier> Carriers;

      /// <summary>
      /// Only active order types are read here; the orderType handler narrows them further to
      /// Behavior SO.
      /// </summary>
      public PXSelectReadonly<SOOrderType,
         Where<SOOrderType.active, Equal<True>>>
         OrderTypes;

      public PXCancel<SSSetup> Cancel;
      public PXSave<SSSetup> Save;
      /// <summary>
      /// Rebuilds shipVia's state on every read as a multi-select list of every carrier ID, with
      /// length 10. Both arrays get the same IDs, so each option's value and label are the carrier
      /// ID itself.
      /// </summary>
      protected virtual void _(Events.FieldSelecting<SSSetup, SSSetup.shipVia> e)
      {
         // With no row, the field keeps its incoming state.
         if (e.Row is null)
         {
            return;
         }

         List<string> enabledCarriers = new List<string>();
         List<string> carriers = new List<string>();
         foreach (Carrier carrier in Carriers.Select())
         {
            enabledCarriers.Add(carrier.CarrierID);
            carriers.Add(carrier.CarrierID);
         }

         e.ReturnState = PXStringState.CreateInstance(e.ReturnState, 10, true,
            nameof(SSSetup.shipVia), false, -1,
            string.Empty, carriers.ToArray(), enabledCarriers.ToArray(),
            false, null, null);
         ((PXStringState)e.ReturnState).MultiSelect = true;
      }

      /// <summary>
      /// Follows the shipVia pattern, but the field length is 100 instead of 10 and only
      /// SO-behavior types are offered.
      /// </summary>
      protected virtual void _(Events.FieldSelecting<SSSetup, SSSetup.orderType> e)
      {
         if (e.Row is null)
         {
            return;
         }

         List<string> enabledShippingOrderTypes = new List<string>();
         List<string> shippingOrderTypes = new List<string>();
         foreach (SOOrderType orderType in OrderTypes.Select())
         {
            // Order types with any other behavior are left out of the list.
            if (orderType.Behavior != "SO")
            {
               continue;
            }
            enabledShippingOrderTypes.Add(orderType.OrderType);
            shippingOrderTypes.Add(orderType.OrderType);
         }

         e.ReturnState = PXStringState.CreateInstance(e.ReturnState, 100, true,
            nameof(SSSetup.orderType), false, -1, string.Empty,
            shippingOrderTypes.ToArray(), enabledShippingOrderTypes.ToArray(),
            false, null, null);
         ((PXStringState)e.ReturnState).MultiSelect = true;
      }

      /// <summary>
      /// Runs each time the row is shown and recomputes UI state from the current values, so
      /// visibility follows the settings without separate update handlers.
      /// </summary>
      protected virtual void _(Events.RowSelected<SSSetup> e)
      {
         var row = e.Row;
         if (row == null) return;

         // For Order exports, carrier and shipVia are not required on save; for Shipment exports,
         // orderType is not.
         if (row.ExportEntityType == "Order")
         {
            PXDefaultAttribute.SetPersistingCheck<SSSetup.carrier>(e.Cache, row, PXPersistingCheck.Nothing);
            PXDefaultAttribute.SetPersistingCheck<SSSetup.shipVia>(e.Cache, row, PXPersistingCheck.Nothing);
         }
         if (row.ExportEntityType == "Shipment")
         {
            PXDefaultAttribute.SetPersistingCheck<SSSetup.orderType>(e.Cache, row, PXPersistingCheck.Nothing);
         }
         // shipVia is shown only for Shipment exports, while orderType and partial-shipment
         // support are shown only for Order exports; any other ExportEntityType value hides all
         // three.
         PXUIFieldAttribute.SetVisible<SSSetup.shipVia>(e.Cache, row, row.ExportEntityType == "Shipment");
         PXUIFieldAttribute.SetVisible<SSSetup.orderType>(e.Cache, row, row.ExportEntityType == "Order");
         PXUIFieldAttribute.SetVisible<SSSetup.enableSupportPartialShipment>(e.Cache, row, row.ExportEntityType == "Order");
         // The three credential fields appear only while NotifyOnShipmentDeletion is checked, the
         // same case in which RowPersisting requires them.
         PXUIFieldAttribute.SetVisible<SSSetup.apiKey>(e.Cache, row, row.NotifyOnShipmentDeletion == true);
         PXUIFieldAttribute.SetVisible<SSSetup.apiPassword>(e.Cache, row, row.NotifyOnShipmentDeletion == true);
         PXUIFieldAttribute.SetVisible<SSSetup.confirmApiPassword>(e.Cache, row, row.NotifyOnShipmentDeletion == true);

         // These Warning-level messages act as field hints and are re-attached on every display;
         // they do not block saving.
         e.Cache.RaiseExceptionHandling<SSSetup.carrier>(row, row.Carrier, new PXSetPropertyException<SSSetup.carrier>(
            "Please note that only those ShipVia methods which do not have an external plugin configured and set for calculation type of manual are displayed here", PXErrorLevel.Warning));
         e.Cache.RaiseExceptionHandling<SSSetup.shipDateAdjust>(row, row.ShipDateAdjust, new PXSetPropertyException<SSSetup.shipDateAdjust>(
            "In case of orders, the orders are exported by Order Last Modified Date and adjusted based on the adjustment value. In case of shipments, the orders " +
            "are exported by the expected Ship Date and adjusted based on the adjustment value", PXErrorLevel.Warning));
         e.Cache.RaiseExceptionHandling<SSSetup.futureExportDays>(row, row.FutureExportDays, new PXSetPropertyException<SSSetup.futureExportDays>(
            "Number of days added to the End Date of the export date range received from DorriDor, so that future-dated Orders/Shipments are included in the export. Enter 0 to keep the standard date range.", PXErrorLevel.Warning));
         e.Cache.RaiseExceptionHandling<SSSetup.enableSupportPartialShipment>(row, row.EnableSupportPartialShipment, new PXSetPropertyException<SSSetup.enableSupportPartialShipment>(
            "Enabling this feature means that if an order is set to Ship Complete and a partial shipment notification is received from DorriDor, then the order is set to Backorder Allowed automatically " +
            "so that the shipment data can be processed.", PXErrorLevel.Warning));
         e.Cache.RaiseExceptionHandling<SSSetup.importFreightCostvalue>(row, row.ImportFreightCostvalue, new PXSetPropertyException<SSSetup.importFreightCostvalue>(
            "Check this option if you wish to have the shipment Freight cost coming in from DorriDor to be assigned to the Shipment in Acumatica when the shipment is confirmed.", PXErrorLevel.Warning));
         e.Cache.RaiseExceptionHandling<SSSetup.replaceCompanyName>(row, row.ReplaceCompanyName, new PXSetPropertyException<SSSetup.replaceCompanyName>(
            "Since DorriDor requires the Company Name as a mandatory value, in case of the company name being blank, the plugin exports the Customer Name as Company Name to ensure that the export of the order/shipment is not impacted", PXErrorLevel.Warning));
         e.Cache.RaiseExceptionHandling<SSSetup.currencyRateType>(row, row.CurrencyRateType, new PXSetPropertyException<SSSetup.currencyRateType>(
            "Please note that Currency Rate Type is mandatory under the configuration settings.", PXErrorLevel.Warning));

         // The V2 key can be edited only while EnableDorriDorV2 is on.
         PXUIFieldAttribute.SetEnabled<SSSetup.dorriDorV2ApiKey>(e.Cache, row, row.EnableDorriDorV2 == true);

         // With V2 off, passing null clears any message on the field; with V2 on, the notice is
         // raised at Warning level, as a hint like the others.
         e.Cache.RaiseExceptionHandling<SSSetup.enableCustomQuantityMapping>(row, row.EnableCustomQuantityMapping,
            row.EnableDorriDorV2 == true ? new PXSetPropertyException<SSSetup.enableCustomQuantityMapping>(
            "Enabling Custom Quantity Mapping changes how item quantities are mapped to DorriDor. Make sure your quantity mapping rules are configured correctly before enabling this option, since it affects all future shipment syncs.", PXErrorLevel.Warning) : null);

         e.Cache.RaiseExceptionHandling<SSSetup.convertWeight>(row, row.ConvertWeight, new PXSetPropertyException<SSSetup.convertWeight>(
            "When selected, item weights are converted from the system weight UOM to the selected Weight Unit using the global conversions defined on the Units of Measure screen.", PXErrorLevel.Warning));
      }

      /// <summary>
      /// Any change to EnableDorriDorV2, on or off, wipes the stored V2 key, so switching V2 on
      /// always starts from an empty key.
      /// </summary>
      protected virtual void _(Events.FieldUpdated<SSSetup, SSSetup.enableDorriDorV2> e)
      {
         var row = e.Row;
         row.DorriDorV2ApiKey = null;
      }

      /// <summary>
      /// The checks run in order, and the first failing rule throws and blocks the save, so only
      /// one message shows at a time. For example, an Order export with no OrderType fails before
      /// the credential checks are reached.
      /// </summary>
      protected virtual void _(Events.RowPersisting<SSSetup> e)
      {
         var row = e.Row;
         if (row.ExportEntityType == "Order" && row.OrderType == null)
            throw new PXSetPropertyException<SSSetup.orderType>("Error: Order Type Cannot be empty.");
         // Any one of the three credential values left empty fails this check.
         if (row.NotifyOnShipmentDeletion == true && (string.IsNullOrEmpty(row.ApiKey) || string.IsNullOrEmpty(row.ApiPassword) || string.IsNullOrEmpty(row.ConfirmApiPassword)))
            throw new PXSetPropertyException<SSSetup.apiKey>("Please enter the Dorridor API detail/s.");
         // A carrier is needed only when ShipVia is modified on shipment confirmation.
         if (row.ModifyShipViaonShipmentConfirmation == true && row.Carrier == null)
            throw new PXSetPropertyException<SSSetup.carrier>("Error: Carrier Cannot be empty.");
         if (string.IsNullOrEmpty(row.CurrencyRateType))
            throw new PXSetPropertyException<SSSetup.currencyRateType>("Error: Currency rate type Cannot be empty.");
         // A page size of 1000 is accepted; 1001 fails.
         if (row.ExportPageSize > 1000)
            throw new PXSetPropertyException<SSSetup.exportPageSize>("The export page size cannot exceed 1000.");
         // Weight conversion needs a target unit; without conversion, WeightUnit may stay empty.
         if (row.ConvertWeight == true && string.IsNullOrEmpty(row.WeightUnit))
            throw new PXSetPropertyException<SSSetup.weightUnit>("Weight Unit is required when Convert Weight Using UOM Conversion is selected.");
      }
   }
}
