using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CommonServiceLocator;
using PX.Common;
using PX.Data;
using PX.Objects.SO;
using Serilog.Core;

namespace DorriDor
{
    public class SSSOShipmentEntryExt : PXGraphExtension<SOShipmentEntry>
    {
        private Logger _logger;
        public PXSelect<SSSetup> SSSettings;
        public PXSelectOrderBy<SSLog, OrderBy<Desc<SSLog.requestId>>> SSLastLog;

        public PXSelectReadonly<SOShipLine,
            Where<SOShipLine.shipmentNbr, Equal<
                Required<SOShipLine.shipmentNbr>>>>
            SSShipLines;

        public PXSelectReadonly<SOOrder,
                Where<SOOrder.orderType, Equal<Required<SOOrder.orderType>>,
                    And<SOOrder.orderNbr, Equal<Required<SOOrder.orderNbr>>>>>
            SSSOOrders;

        public static bool IsActive()
        {
            return true;
        }

        public override void Initialize()
        {
            base.Initialize();
            using var scope = SSDIContainer.Scope;
            _logger = scope.Resolve<ISSSimpleLogger>().Logger;
        }

        [PXOverride]
        public void Persist(Action del)
        {
            if (Base.Document.Current != null && Base.Document.Current.Status == "N")
            {
                try
                {
                    var ssSetupInfo = SSSettings.SelectSingle();
                    if (ssSetupInfo?.ExportEntityType == "Shipment")
                    {
                        decimal? totalfreight = 0;
                        decimal? totaltax = 0;
                        Dictionary<string, decimal?> freightTaxValue = GetFreightAmount(Base.Document.Current.ShipmentNbr);
                        foreach (KeyValuePair<string, decimal?> entry in freightTaxValue)
                        {
                            if (entry.Key == "FreightAmt") totalfreight = entry.Value;
                            if (entry.Key == "TaxAmt") totaltax = entry.Value;
                        }

                        Base.CurrentDocument.Current.GetExtension<SSSOShipmentExt>().UsrSSTaxAmount = totaltax;
                        Base.CurrentDocument.Current.GetExtension<SSSOShipmentExt>().UsrSSPremiumFreightAmount = totalfreight;
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }

            del();
        }

        protected virtual void _(Events.RowUpdated<SOShipment> e)
        {
            var shipment = e.Row;

            if (shipment != null)
            {
                if (SSSettings.SelectSingle() != null)
                {
                    SSSettings.Current = SSSettings.SelectSingle();
                    var soOrderNbr = string.Empty;
                    foreach (var row in Base.OrderList.Select())
                    {
                        var or = (SOOrderShipment)row;
                        var soOrder = SSSOOrders.SelectSingle(or.OrderType,
                            or.OrderNbr);
                        soOrderNbr += $"{soOrder?.CustomerOrderNbr},";
                    }

                    if (!string.IsNullOrEmpty(soOrderNbr))
                    {
                        soOrderNbr = soOrderNbr.TrimEnd(',');
                    }

                    if (Base.CurrentDocument.Current != null)
                    {
                        Base.CurrentDocument.Current.GetExtension<SSSOShipmentExt>().UsrSSSOCustomerOrderNbr =
                            soOrderNbr;
                    }
                }
            }
        }

        protected virtual void _(Events.RowDeleting<SOShipment> e)
        {
            var shipmentRow = e.Row;

            if (shipmentRow != null)
            {
                if (SSSettings.SelectSingle() != null)
                {
                    SSSettings.Current = SSSettings.SelectSingle();
                    var shipmentDeletionNotify = SSSettings.Current.NotifyOnShipmentDeletion ?? true;
                    var shipvias = SSSettings.Current.ShipVia?.Split(new char[] { ',' });
                    if (SSSettings.Current.ExportEntityType == "Shipment" && shipmentDeletionNotify &&
                        Base.Document.Current.ShipVia != null &&
                        shipvias != null &&
                        shipvias.Contains(Base.Document.Current.ShipVia))
                    {
                        var shipmentNbr = shipmentRow.ShipmentNbr;
                        var salesOrderNbr = SSShipLines.SelectSingle(shipmentNbr)?.OrigOrderNbr;
                        if (SSSettings.Current.ApiKey == null || SSSettings.Current.ApiPassword == null)
                        {
                            throw new PXException(
                                "Dorridor Preferences are not set. You must enter required settings.");
                        }

                        var loggerProperties = new SSLoggerProperties
                        {
                            ActionName = "Deletion",
                            EntityType = "Shipment",
                            RequestId = SSLastLog.SelectSingle() != null
                                ? SSLastLog.SelectSingle().RequestId.GetValueOrDefault() + 1
                                : 1,
                            SalesOrderNbr = salesOrderNbr ?? string.Empty,
                            ShipmentNbr = shipmentNbr,
                            ShipNotifyData = string.Empty
                        };
                        var userName = ServiceLocator.Current
                            .GetInstance<ICurrentUserInformationProvider>().GetUserName();
                        var orderResponse = SSOrderHelper.GetSsOrder(loggerProperties, shipmentNbr, userName,
                            SSSettings.Current, _logger);
                        if (orderResponse != null && orderResponse.orderId != null &&
                            orderResponse.orderStatus != "cancelled")
                        {
                            var msg = "Shipment " + shipmentNbr + " could not be deleted by user " + userName +
                                          ". There is an active shipment with the same number in the DorriDor account";
                            _logger.Information(loggerProperties, msg);
                            throw new PXException(
                                "An order with the same number is already active in the DorriDor account. Please delete or cancel the order in DorriDor to be able to delete it in Acumatica.");
                        }
                        else
                        {
                            var msg = "Shipment " + shipmentNbr + " deleted by user " + userName +
                                          ". No active shipment with the same number in the DorriDor account";
                            _logger.Error(loggerProperties, msg);
                        }
                    }
                }
            }
        }

        public Dictionary<string, decimal?> GetFreightAmount(string shipmentNbr)
        {
            var freightTaxValue = new Dictionary<string, decimal?>();
            foreach (var row in Base.OrderList.Select())
            {
                var or = (SOOrderShipment)row;
                SOOrder soOrder = PXSelectReadonly<SOOrder,
                        Where<SOOrder.orderNbr, Equal<Required<SOOrder.orderNbr>>,
                            And<SOOrder.orderType, Equal<Required<SOOrder.orderType>>>>>
                    .Select(Base, or.OrderNbr, or.OrderType);
                if (soOrder.OrderQty == or.ShipmentQty)
                {
                    if (freightTaxValue.ContainsKey("FreightAmt") && freightTaxValue.ContainsKey("TaxAmt"))
                    {
                        freightTaxValue["FreightAmt"] = freightTaxValue["FreightAmt"] + soOrder.CuryPremiumFreightAmt;
                        freightTaxValue["TaxAmt"] = freightTaxValue["TaxAmt"] + soOrder.CuryTaxTotal;
                    }
                    else
                    {
                        freightTaxValue.Add("FreightAmt", soOrder.CuryPremiumFreightAmt);
                        freightTaxValue.Add("TaxAmt", soOrder.CuryTaxTotal);
                    }
                }
                else
                {
                    var soFreight = soOrder.CuryPremiumFreightAmt > 0
                        ? (soOrder.CuryPremiumFreightAmt / soOrder.OrderQty)
                        : 0;
                    var soTax = soOrder.CuryTaxTotal > 0 ? (soOrder.CuryTaxTotal / soOrder.OrderQty) : 0;
                    if (freightTaxValue.ContainsKey("FreightAmt") && freightTaxValue.ContainsKey("TaxAmt"))
                    {
                        freightTaxValue["FreightAmt"] = freightTaxValue["FreightAmt"] +
                                                        soFreight * or.ShipmentQty;
                        freightTaxValue["TaxAmt"] = freightTaxValue["TaxAmt"] + soTax * or.ShipmentQty;
                    }
                    else
                    {
                        freightTaxValue.Add("FreightAmt", soFreight * or.ShipmentQty);
                        freightTaxValue.Add("TaxAmt", soTax * or.ShipmentQty);
                    }
                }
            }

            return freightTaxValue;
        }
    }
}
