using System.Linq;
using Autofac;
using PX.Data;
using PX.Objects.SO;
using Serilog.Core;
using CommonServiceLocator;

namespace DorriDor
{
    public class SSSOOrderEntryExt : PXGraphExtension<SOOrderEntry>
    {
        public PXSelect<SSSetup> SSSettings;
        public PXSelectOrderBy<SSLog, OrderBy<Desc<SSLog.requestId>>> SSLastLog;
        private Logger _logger;

        public static bool IsActive() => true;

        public override void Initialize()
        {
            base.Initialize();
            using (var scope = SSDIContainer.Scope)
            {
                _logger = scope.Resolve<ISSSimpleLogger>().Logger;
            }
        }

        protected virtual void _(Events.RowDeleting<SOOrder> e)
        {
            var soDoc = e.Row;
            if (soDoc == null) return;
            if (SSSettings.SelectSingle() != null)
            {
                SSSettings.Current = SSSettings.SelectSingle();
                var notifyOnShipmentDeletion = SSSettings.Current.NotifyOnShipmentDeletion ?? true;
                string[] orderTypes = SSSettings.Current.OrderType?.Split(',');
                if (SSSettings.Current.ExportEntityType == "Order" && notifyOnShipmentDeletion
                    && orderTypes != null && orderTypes.Contains(Base.Document.Current?.OrderType))
                {
                    string salesOrderNbr = soDoc.OrderNbr;
                    if (SSSettings.Current.ApiKey == null || SSSettings.Current.ApiPassword == null)
                    {
                        throw new PXException("Dorridor Preferences are not set. You must enter required settings.");
                    }
                    var logProps = new SSLoggerProperties()
                    {
                        ActionName = "Deletion",
                        EntityType = "Order",
                        RequestId = SSLastLog.SelectSingle()?.RequestId + 1 ?? 1,
                        SalesOrderNbr = salesOrderNbr ?? string.Empty,
                        ShipmentNbr = string.Empty,
                        ShipNotifyData = string.Empty
                    };
                    string username = ServiceLocator.Current.GetInstance<ICurrentUserInformationProvider>().GetUserName();
                    var ssOrder = SSOrderHelper.GetSsOrder(logProps, salesOrderNbr, username, SSSettings.Current, _logger);
                    if (ssOrder != null && ssOrder.orderId != null && ssOrder.orderStatus != "cancelled")
                    {
                        var msg = $"Shipment {salesOrderNbr} could not be deleted by user {username}. There is an active shipment with the same number in the DorriDor account";
                        SSLoggerExtensions.Information(_logger, logProps, msg);
                        throw new PXException("An order with the same number is already active in the DorriDor account. Please delete or cancel the order in DorriDor to be able to delete it in Acumatica.");
                    }
                    else
                    {
                        var msg = $"Shipment {salesOrderNbr} deleted by user {username}. No active shipment with the same number in the DorriDor account";
                        SSLoggerExtensions.Error(_logger, logProps, msg);
                    }
                }
            }
        }
    }
}
