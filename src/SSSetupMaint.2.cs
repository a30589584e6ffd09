using System.Collections.Generic;
using System.Linq;
using Autofac;
using PX.Data;
using PX.Objects.CS;
using PX.Objects.IN;
using PX.Objects.SO;
using Serilog;
using Serilog.Context;

namespace DorriDor
{
    public class SSSetupMaint : PXGraph<SSSetupMaint>
    {
        private readonly Serilog.Core.Logger _logger;
        public SSSetupMaint()
        {
            using (var scope = SSDIContainer.Scope)
            {
                _logger = scope.Resolve<ISSSimpleLogger>().Logger;
            }
        }
        public PXSelect<SSSetup> Setup;
        public PXSelectReadonly<Carrier> Carriers;
        public PXSelectReadonly<SOOrderType, Where<SOOrderType.active, Equal<True>>> OrderTypes;
        public PXCancel<SSSetup> Cancel;
        public PXSave<SSSetup> Save;
        protected virtual void _(Events.FieldSelecting<SSSetup, SSSetup.shipVia> e)
        {
            if (e.Row == null) return;

            var keys = new List<string>();
            var schemes = new List<string>();
            foreach (Carrier carrier in Carriers.Select())
            {
                keys.Add((carrier).CarrierID);
                schemes.Add((carrier).CarrierID);
            }

            e.ReturnState = PXStringState.CreateInstance
                (e.ReturnState, 10, true,
                 nameof(SSSetup.shipVia),
                 false, -1, string.Empty,
                 schemes.ToArray(), keys.ToArray(), false, null);
            ((PXStringState)e.ReturnState).MultiSelect = true;
        }
        protected virtual void _(Events.FieldSelecting<SSSetup, SSSetup.orderType> e)
        {
            if (e.Row == null) return;

            var keys = new List<string>();
            var schemes = new List<string>();
            foreach (SOOrderType ordType in OrderTypes.Select())
            {
                if (ordType.Behavior == "SO")
                {
                    keys.Add($"{(ordType).OrderType} - {(ordType).Descr}");
                    schemes.Add((ordType).OrderType);
                }

            }
            e.ReturnState = PXStringState.CreateInstance
                (e.ReturnState, 100, true,
                 nameof(SSSetup.orderType),
                 false, -1, string.Empty,
                 schemes.ToArray(), keys.ToArray(), false, null);
            ((PXStringState)e.ReturnState).MultiSelect = true;
        }
        protected virtual void _(Events.RowSelected<SSSetup> e)
        {
            SSSetup row = e.Row;
            if (row == null)
            {
                return;
            }

            if (row.ExportEntityType == "Order")
            {
                PXDefaultAttribute.SetPersistingCheck<SSSetup.carrier>(e.Cache, row, PXPersistingCheck.Nothing);
                PXDefaultAttribute.SetPersistingCheck<SSSetup.shipVia>(e.Cache, row, PXPersistingCheck.Nothing);
            }

            if (row.ExportEntityType == "Shipment")
            {
                PXDefaultAttribute.SetPersistingCheck<SSSetup.orderType>(e.Cache, row, PXPersistingCheck.Nothing);
            }


            PXUIFieldAttribute.SetVisible<SSSetup.shipVia>(e.Cache, row, row.ExportEntityType == "Shipment");
            PXUIFieldAttribute.SetVisible<SSSetup.orderType>(e.Cache, row, row.ExportEntityType == "Order");
            PXUIFieldAttribute.SetVisible<SSSetup.enableSupportPartialShipment>(e.Cache, row, row.ExportEntityType == "Order");
            PXUIFieldAttribute.SetVisible<SSSetup.apiKey>(e.Cache, row, row.NotifyOnShipmentDeletion == true);
            PXUIFieldAttribute.SetVisible<SSSetup.apiPassword>(e.Cache, row, row.NotifyOnShipmentDeletion == true);
            PXUIFieldAttribute.SetVisible<SSSetup.confirmApiPassword>(e.Cache, row, row.NotifyOnShipmentDeletion == true);
           
            e.Cache.RaiseExceptionHandling<SSSetup.carrier>(row, row.Carrier, new PXSetPropertyException("Please note that only those ShipVia methods which do not have an external plugin configured and set for calculation type of manual are displayed here", PXErrorLevel.Warning));
            e.Cache.RaiseExceptionHandling<SSSetup.shipDateAdjust>(row, row.ShipDateAdjust, new PXSetPropertyException("In case of orders, the orders are exported by Order Last Modified Date and adjusted based on the adjustment value. In case of shipments, the orders are exported by the expected Ship Date and adjusted based on the adjustment value", PXErrorLevel.Warning));
            e.Cache.RaiseExceptionHandling<SSSetup.enableSupportPartialShipment>(row, row.EnableSupportPartialShipment, new PXSetPropertyException("Enabling this feature means that if an order is set to Ship Complete and a partial shipment notification is received from DorriDor, then the order is set to Backorder Allowed automatically so that the shipment data can be processed.", PXErrorLevel.Warning));
            e.Cache.RaiseExceptionHandling<SSSetup.importFreightCostvalue>(row, row.ImportFreightCostvalue, new PXSetPropertyException("Check this option if you wish to have the shipment Freight cost coming in from DorriDor to be assigned to the Shipment in Acumatica when the shipment is confirmed.", PXErrorLevel.Warning));
            e.Cache.RaiseExceptionHandling<SSSetup.replaceCompanyName>(row, row.ReplaceCompanyName, new PXSetPropertyException("Since DorriDor requires the Company Name as a mandatory value, in case of the company name being blank, the plugin exports the Customer Name as Company Name to ensure that the export of the order/shipment is not impacted", PXErrorLevel.Warning));
            e.Cache.RaiseExceptionHandling<SSSetup.currencyRateType>(row, row.CurrencyRateType, new PXSetPropertyException("Please note that Currency Rate Type is mandatory under the configuration settings.", PXErrorLevel.Warning));
        }
        protected virtual void _(Events.RowPersisting<SSSetup> e)
        {
            SSSetup row = e.Row;
            if (row == null)
            {
                return;
            }

            if (row.ExportEntityType == "Order" && row.OrderType == null)
                throw new PXSetPropertyException("Error: Order Type Cannot be empty.");
            if (row.NotifyOnShipmentDeletion == true && (string.IsNullOrEmpty(row.ApiKey) || string.IsNullOrEmpty(row.ApiPassword) || string.IsNullOrEmpty(row.ConfirmApiPassword)))
                throw new PXSetPropertyException("Please enter the Dorridor API detail/s.");
            if (row.ModifyShipViaonShipmentConfirmation == true && row.Carrier == null)
                throw new PXSetPropertyException("Error: Carrier Cannot be empty.");
            if(string.IsNullOrEmpty(row.CurrencyRateType))
                throw new PXSetPropertyException("Error: Currency rate type Cannot be empty.");
            if (row.ExportPageSize > 1000)
                throw new PXSetPropertyException("The export page size cannot exceed 1000.");

        }
    }
}
