/*
 * Blocks deletion of a sales order while an order with the same type and number is still active in
 * DorriDor. Initialize resolves the Serilog logger from the add-on's dependency container. The
 * RowDeleting handler reads the single preferences record and checks that order export and
 * deletion notice apply to the order type. It then asks SSOrderHelper.GetSsOrder for the remote
 * order and either logs and throws to cancel the delete, or logs that the delete went ahead.
 */
using Autofac;
using PX.Data;
using System;
using System.Linq;

namespace DorriDor
{
    /// <summary>
    /// SO Order Page extension
    /// </summary>
    public class SSSOOrderEntryExt : PXGraphExtension<PX.Objects.SO.SOOrderEntry>
    {
        /// <summary>
        /// Set in Initialize; the deletion handler depends on it, so it must be resolved before any
        /// RowDeleting event runs.
        /// </summary>
        private Serilog.Core.Logger _logger;

        public override void Initialize()
        {
            base.Initialize();
            using (var scope = SSDIContainer.Scope)
            {
                this._logger = scope.Resolve<ISSSimpleLogger>().Logger;
            }
        }

        public PXSelect<SSSetup> SSSettings;

        /// <summary>
        /// Sorted by request ID descending, so the first row holds the highest ID used so far.
        /// </summary>
        public PXSelectOrderBy<SSLog,
    OrderBy<Desc<SSLog.requestId>>> SSLastLog;

        protected virtual void _(PX.Data.Events.RowDeleting<PX.Objects.SO.SOOrder> e)
        {
            var row = e.Row;

            if (row != null)
            {
                if (SSSettings.SelectSingle() != null)
                {
                    SSSettings.Current = SSSettings.SelectSingle();
                    // A null NotifyOnShipmentDeletion counts as enabled, so the check runs unless
                    // the flag is explicitly false.
                    bool notifyDeletionStatus = SSSettings.Current.NotifyOnShipmentDeletion ?? true;
                    // A setting of "SO,RM" gives entries "SO" and "RM"; entries are compared
                    // exactly, so spaces around commas become part of an entry.
                    var orderTypeArray = SSSettings.Current.OrderType?.Split(',');
                    
                    if (SSSettings.Current.ExportEntityType == SSExportEntitesConstants.Order &&
                       notifyDeletionStatus &&
                       orderTypeArray != null &&
                       orderTypeArray.Contains(Base.Document.Current?.OrderType))
                    {
                        string salesOrderNbr = row.OrderNbr;

                        // Checked before any remote call; missing credentials raise an exception,
                        // which also stops the delete.
                        if (SSSettings.Current.ApiKey == null || SSSettings.Current.ApiPassword == null)
                        {
                            throw new PXException(SSMessages.SSSetupNotSet);
                        }
                        
                        // The request ID is the last logged ID plus one, so a last ID of 41 gives
                        // 42; with no logs, or a null ID on the last log, it is 1.
                        var props = new SSLoggerProperties()
                        {
                            ActionName = SSDorriDorActionConstants.Deletion,
                            EntityType = SSExportEntitesConstants.Order,
                            RequestId = SSLastLog.SelectSingle() != null ? SSLastLog.SelectSingle().RequestId.GetValueOrDefault() + 1 : 1,
                            SalesOrderNbr = salesOrderNbr ?? string.Empty,
                            ShipmentNbr = string.Empty,
                            ShipNotifyData = string.Empty
                        };

                        var userName = Base.Accessinfo.UserName;
                        // The remote order number is the order type and number joined by a hyphen,
                        // such as "SO-000123".
                        var soResponse = SSOrderHelper.GetSsOrder(props, row.OrderType + "-" + salesOrderNbr, userName,
                            SSSettings.Current, this._logger);

                        // Send notification on delete
                        if (soResponse != null && soResponse.orderId != null && soResponse.orderStatus != SSConstants.CancelOrder)
                        {
                            // The order counts as active only when a response with an order ID
                            // comes back and its status is not "cancelled".
                            var message = SSMessages.SSDeleteNotify1 + salesOrderNbr
                            + SSMessages.SSDeleteNotify2 + userName
                            + SSMessages.SSDeleteNotify3;

                            this._logger.Error(props, message);

                            // An exception thrown from RowDeleting cancels the deletion and shows
                            // this text to the user.
                            throw new PXException(SSMessages.SSDeleteNotifyMessage);
                        }
                        else
                        {
                            var message = SSMessages.SSDeleteNotify1 + salesOrderNbr +
                                SSMessages.SSNoShipmentsExist2 + userName +
                                SSMessages.SSNoShipmentsExist3;

                            this._logger.Information(props, message);
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// Returning true keeps this extension enabled at all times.
        /// </summary>
        public static bool IsActive()
        {
            return true;
        }
    }
}
