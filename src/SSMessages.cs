#region

using PX.Common;
using PX.Data;

#endregion

namespace DorriDor
{
    [PXLocalizable]
    public class SSMessages
    {
        public const string SSSetupCacheName = "DorriDor Preferences";
        public const string System = "System";
        public const string Mapping = "Mapping";

        public const string skippedOrder = " Skipped: ";
        public const string MissingField = " may not be empty";
        public const string skipped = " skipped for the export since the ";
        public const string ExceedFieldLength = " field length exceeds the allowed limit of characters by DorriDor";
        public const string ValueMissing = "Please enter the Dorridor API detail/s.";
        public const string OrderTypeMissing = "Error: Order Type Cannot be empty.";
        public const string CarrierMissing = "Error: Carrier Cannot be empty.";
        public const string ExceedPageSize = "The export page size cannot exceed 1000.";
        public const string SSSetupNotSet = "Dorridor Preferences are not set. You must enter required settings.";
        public const string SSDeleteNotifyMessage = "An order with the same number is already active in the DorriDor account. Please delete or cancel the order in DorriDor to be able to delete it in Acumatica.";
        public const string SSDeleteNotify1 = "Shipment ";
        public const string SSDeleteNotify2 = " could not be deleted by user ";
        public const string SSDeleteNotify3 = ". There is an active shipment with the same number in the DorriDor account";
        public const string SSDatabaseSinkExceptionMessage = "LoggerConfiguration was not set for SSDatabaseSink.";
        public const string SSInvalidXsdMessage = "Invalid Xml Schema Definition: couldn't parse it properly.";
        public const string SSNoShipmentsMatchingMessage = "There's no shipments that were modified between specified dates.";
        public const string SSNoShipmentsExist2 = " deleted by user ";
        public const string SSNoShipmentsExist3 = ". No active shipment with the same number in the DorriDor account";
        public const string SSNoOrdersMatchingMessage = "There's no orders that were modified between specified dates.";
        public const string SSDefBoxEmptyMessage = "Default Box is not configured under the configuration settings";
        public const string SSCarrierMessage =
            "Please note that only those ShipVia methods which do not have an external plugin configured and set for calculation type of manual are displayed here";

        public const string SSShipDateAdjust =
            "In case of orders, the orders are exported by Order Last Modified Date and adjusted based on the adjustment value. In case of shipments, the orders are exported by the expected Ship Date and adjusted based on the adjustment value";

        public const string SupportPartialShipment =
            "Enabling this feature means that if an order is set to Ship Complete and a partial shipment notification is received from DorriDor, then the order is set to Backorder Allowed automatically so that the shipment data can be processed.";

        public const string ImportFreightCost = "Check this option if you wish to have the shipment Freight cost coming in from DorriDor to be assigned to the Shipment in Acumatica when the shipment is confirmed.";
        public const string ReplaceCompanyName = "Since DorriDor requires the Company Name as a mandatory value, in case of the company name being blank, the plugin exports the Customer Name as Company Name to ensure that the export of the order/shipment is not impacted";
        public const string SSConfigMissing = "Dorridor configuration is missing. Please review";
        public const string ExportShipmentSuccess = "Shipment Exported successfully.";
        public const string ExportOrderSuccess = "Order Exported successfully.";
        public const string DeletionShipmentSuccess = "Shipment Deleted successfully.";
        public const string CallFailed = "Call failed. Received HTTP {0}";
        public const string ShipNotifySuccess = "Shipment Updated and confirmed successfully.";
        public const string ShipNotifyFailed = "Shipment Updated but the Shipment is not Confirmed.Please check the log for more information";
        public const string OrderIDNotfound = "Shipment Notification received from DorriDor. But unable to process since order ";
        public const string Notfound = " is not available in Acumatica";
        public const string DeletedLogs = "Please confirm if you wish to clear all DorriDor related logs before the selected date.";
        public const string LogMessage = "Log cleared by user ";
        public const string LogClearDate = " for entries before ";

        // Key for checking whether a currency rate type has been configured inside for the configuration setup
        public const string SSCuryRateType =
            "Please note that Currency Rate Type is mandatory under the configuration settings.";

        // Validations for empty Currency Rate Type and the general validation for checking whther the configuration has been set is in place
        public const string CurrencyratetypeMissing =
            "Error: Currency rate type Cannot be empty.";

        // Message to display if the SS Config is missing the currency rate type key
        public const string SSCuryRateTypeConfigMissing =
            "Currency Rate Type is missing in the Dorridor configuration. Please review";

        #region Constants

        public class SSOrder : PX.Data.Constant<string>
        {
            public SSOrder() : base(SSDorriDorActionEntityConstants.Order)
            {
            }
        }

        public class SSShipNotice : PX.Data.Constant<string>
        {
            public SSShipNotice() : base(SSDorriDorActionEntityConstants.ShipNotice)
            {
            }
        }

        #endregion
    }
}
