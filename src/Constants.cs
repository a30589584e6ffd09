/*
 * Collects the string constants shared across the add-on: user-facing messages, stored codes for
 * export entities, mapping rules, actions and log levels, field and screen names, and weight unit
 * aliases. Classes marked PXLocalizable hold text that Acumatica can translate. Several groups
 * keep a nested UI class of display labels next to the plain codes that are stored and compared.
 * The nested classes deriving from BqlString.Constant wrap a code as a type so it can be used in
 * BQL queries and attributes. Many messages are fragments with leading or trailing spaces that
 * callers join with numbers and user names.
 */
using PX.Common;

namespace DorriDor
{
    /// <summary>
    /// Constants for Messages.
    /// </summary>
    [PXLocalizable]
    public class SSMessages
    {
        /// <summary>
        /// Text for the preferences cache and the tab or group names used on the configuration
        /// screens.
        /// </summary>
        public const string SSSetupCacheName = "DorriDor Preferences";
        public const string System = "System";
        public const string Mapping = "Mapping";
        /// <summary>
        /// Fragments such as this start or end with a space because they are joined directly to an
        /// order or field name, so the spaces must stay.
        /// </summary>
        public const string skippedOrder = " Skipped: ";
        /// <summary>
        /// Appended after a field name, so the result reads as the field name followed by this
        /// text.
        /// </summary>
        public const string MissingField = " may not be empty";
        /// <summary>
        /// Middle fragment of a skip notice, placed between the skipped document's number and the
        /// reason that follows.
        /// </summary>
        public const string skipped = " skipped for the export since the ";

        /// <summary>
        /// Appended after a field name when a value is too long for the remote service, so the
        /// sentence starts with that name.
        /// </summary>
        public const string ExceedFieldLength =
            " field length exceeds the allowed limit of characters by DorriDor";

        /// <summary>
        /// Validation texts for required configuration values that are missing.
        /// </summary>
        public const string ValueMissing = "Please enter the Dorridor API detail/s.";
        public const string OrderTypeMissing = "Error: Order Type Cannot be empty.";
        public const string CarrierMissing = "Error: Carrier Cannot be empty.";
        /// <summary>
        /// States a cap of 1000 records per export page.
        /// </summary>
        public const string ExceedPageSize = "The export page size cannot exceed 1000.";
        /// <summary>
        /// Raised by the sales order deletion handler when preferences exist but the API key or
        /// password is null.
        /// </summary>
        public const string SSSetupNotSet = "Dorridor Preferences are not set. You must enter required settings.";

        /// <summary>
        /// The exception text the sales order deletion handler throws to cancel a delete while the
        /// remote order is still active.
        /// </summary>
        public const string SSDeleteNotifyMessage =
            "An order with the same number is already active in the DorriDor account. Please delete or cancel the order in DorriDor to be able to delete it in Acumatica.";

        /// <summary>
        /// SSDeleteNotify1, 2 and 3 are joined around the order number and user name. For order
        /// 000123 and user admin the result is "Shipment 000123 could not be deleted by user admin.
        /// There is an active shipment with the same number in the DorriDor account".
        /// </summary>
        public const string SSDeleteNotify1 = "Shipment ";
        public const string SSDeleteNotify2 = " could not be deleted by user ";

        public const string SSDeleteNotify3 =
            ". There is an active shipment with the same number in the DorriDor account";

        /// <summary>
        /// Exception text for a database log sink used before its logger configuration is set.
        /// </summary>
        public const string SSDatabaseSinkExceptionMessage =
            "LoggerConfiguration was not set for SSDatabaseSink.";

        public const string SSInvalidXsdMessage =
            "Invalid Xml Schema Definition: couldn't parse it properly.";

        /// <summary>
        /// Shown when a date-range query returns no shipments.
        /// </summary>
        public const string SSNoShipmentsMatchingMessage =
            "There's no shipments that were modified between specified dates.";

        /// <summary>
        /// Used with SSDeleteNotify1 and SSNoShipmentsExist3 when deletion goes ahead, giving
        /// "Shipment 000123 deleted by user admin. No active shipment with the same number in the
        /// DorriDor account".
        /// </summary>
        public const string SSNoShipmentsExist2 = " deleted by user ";

        public const string SSNoShipmentsExist3 =
            ". No active shipment with the same number in the DorriDor account";

        public const string SSNoOrdersMatchingMessage =
            "There's no orders that were modified between specified dates.";

        /// <summary>
        /// The following entries are explanations and warnings for individual configuration fields.
        /// </summary>
        public const string SSDefBoxEmptyMessage = "Default Box is not configured under the configuration settings";

        public const string SSCarrierMessage =
            "Please note that only those ShipVia methods which do not have an external plugin configured and set for calculation type of manual are displayed here";

        public const string SSShipDateAdjust =
            "In case of orders, the orders are exported by Order Last Modified Date and adjusted based on the adjustment value. In case of shipments, the orders are exported by the expected Ship Date and adjusted based on the adjustment value";

        public const string SupportPartialShipment =
            "Enabling this feature means that if an order is set to Ship Complete and a partial shipment notification is received from DorriDor, then the order is set to Backorder Allowed automatically so that the shipment data can be processed.";

        public const string ImportFreightCost =
            "Check this option if you wish to have the shipment Freight cost coming in from DorriDor to be assigned to the Shipment in Acumatica when the shipment is confirmed.";

        public const string ReplaceCompanyName =
            "Since DorriDor requires the Company Name as a mandatory value, in case of the company name being blank, the plugin exports the Customer Name as Company Name to ensure that the export of the order/shipment is not impacted";

        /// <summary>
        /// Status texts written to logs or shown after export, deletion and ship-notify actions.
        /// </summary>
        public const string SSConfigMissing = "Dorridor configuration is missing. Please review";
        public const string ExportShipmentSuccess = "Shipment Exported successfully.";
        public const string ExportOrderSuccess = "Order Exported successfully.";
        public const string DeletionShipmentSuccess = "Shipment Deleted successfully.";
        /// <summary>
        /// Composite format string; {0} takes the HTTP status received, so 404 gives "Call failed.
        /// Received HTTP 404".
        /// </summary>
        public const string CallFailed = "Call failed. Received HTTP {0}";
        public const string ShipNotifySuccess = "Shipment Updated and confirmed successfully.";
        public const string ShipNotifyFailed = "Shipment Updated but the Shipment is not Confirmed.Please check the log for more information";
        /// <summary>
        /// Followed by the order number and then Notfound, which supplies the closing words of the
        /// sentence.
        /// </summary>
        public const string OrderIDNotfound = "Shipment Notification received from DorriDor. But unable to process since order ";
        public const string Notfound = " is not available in Acumatica";
        /// <summary>
        /// Confirmation text shown before logs older than a chosen date are removed.
        /// </summary>
        public const string DeletedLogs = "Please confirm if you wish to clear all DorriDor related logs before the selected date.";
        /// <summary>
        /// LogMessage, the user name, LogClearDate and the cutoff date are joined into one audit
        /// line, such as "Log cleared by user admin for entries before" followed by the date.
        /// </summary>
        public const string LogMessage = "Log cleared by user ";
        public const string LogClearDate =" for entries before ";
        public const string SSCuryRateType = "Please note that Currency Rate Type is mandatory under the configuration settings.";
        public const string CurrencyratetypeMissing = "Error: Currency rate type Cannot be empty.";
        public const string SSCuryRateTypeConfigMissing = "Currency Rate Type is missing in the DorriDor configuration. Please review";
        /// <summary>
        /// Confirmation text for resetting mapping fields to their defaults; it states that mapping
        /// records are seeded only if none are present.
        /// </summary>
        public const string ResetMappingConfirmation =
            "This will delete and restore all DorriDor and Acumatica schema fields to their default values. Existing mapping records will be seeded only if none are present. Do you want to continue?";
        public const string CustomQuantityMapping =
            "Enabling Custom Quantity Mapping changes how item quantities are mapped to DorriDor. Make sure your quantity mapping rules are configured correctly before enabling this option, since it affects all future shipment syncs.";
        public const string ConvertWeightInfo =
            "When selected, item weights are converted from the system weight UOM to the selected Weight Unit using the global conversions defined on the Units of Measure screen.";
        public const string WeightUnitMissing = "Weight Unit is required when Convert Weight Using UOM Conversion is selected.";
        /// <summary>
        /// The text states that 0 leaves the received export date range unchanged, while a positive
        /// value extends its end date by that many days.
        /// </summary>
        public const string FutureExportDaysInfo =
            "Number of days added to the End Date of the export date range received from DorriDor, so that future-dated Orders/Shipments are included in the export. Enter 0 to keep the standard date range.";
        /// <summary>
        /// Begins with a hyphen because it is appended after an item identifier.
        /// </summary>
        public const string WeightConversionMissing =
            " - no global conversion found on the Units of Measure screen from the system weight UOM to the DorriDor weight unit; item weight exported without conversion.";
        public const string DorriDorV2NotEnabled = "DorriDor V2 is not enabled or the V2 API key is missing on the DorriDor Configuration screen.";
        public const string SalesOrderNotFoundForShipment = "No sales order is linked to the shipment.";
        /// <summary>
        /// {0} takes the shipment number that was searched for.
        /// </summary>
        public const string DorriDorShipmentNotFound = "The shipment {0} was not found in DorriDor.";
        public const string DeliveryDatesUpdateFailed = "DorriDor did not accept the delivery dates update. Check the DorriDor Log Details screen.";
        public const string DeliveryDatesUpdated = "Delivery dates were updated in DorriDor.";
        /// <summary>
        /// Three numbered trace steps for a delivery date update; Step 1 takes four arguments in
        /// order: remote shipment ID, external ID, current ship-by date and current deliver-by
        /// date.
        /// </summary>
        public const string DeliveryDatesTraceShipmentFound = "Step 1 - DorriDor shipment {0} found for external shipment ID {1}. Current ship-by date: {2}, deliver-by date: {3}.";
        /// <summary>
        /// Step 2 takes the two dates being sent and then the two sales order dates they came from.
        /// </summary>
        public const string DeliveryDatesTracePayload = "Step 2 - Sending ship-by date {0} and deliver-by date {1} to DorriDor (sales order Ship On: {2}, Requested On: {3}).";
        public const string DeliveryDatesTraceResponse = "Step 3 - DorriDor accepted the update. Returned ship-by date: {0}, deliver-by date: {1}.";

        /// <summary>
        /// BQL constant for the value "Order", so the code can be compared inside queries on action
        /// entity fields.
        /// </summary>
        public class SSOrder : PX.Data.BQL.BqlString.Constant<SSOrder>
        {
            public SSOrder()
                : base("Order")
            { }
        }

        /// <summary>
        /// BQL constant for the value "ShipNotice", the second action entity code.
        /// </summary>
        public class SSShipNotice : PX.Data.BQL.BqlString.Constant<SSShipNotice>
        {
            public SSShipNotice()
                : base("ShipNotice")
            { }
        }
    }

    /// <summary>
    /// Constants related to the export entities.
    /// </summary>
    public class SSExportEntitesConstants
    {
        /// <summary>
        /// Stored export entity codes; the sales order deletion handler compares Order with the
        /// configured ExportEntityType, so the check applies only when orders are exported.
        /// </summary>
        public const string Order = "Order";
        public const string Shipment = "Shipment";
        /// <summary>
        /// Code "M" for a manual calculation type, matched in queries through manualCalcMethod.
        /// </summary>
        public const string Manual = "M";

        /// <summary>
        /// Localizable display labels; each holds the same text as its stored code.
        /// </summary>
        [PXLocalizable]
        public class SSExportEntitesConstantsUI
        {
            public const string Orders = "Order";
            public const string Shipments = "Shipment";
        }

        /// <summary>
        /// BQL forms of the Order and Shipment codes for use in queries and attributes.
        /// </summary>
        public class orders : PX.Data.BQL.BqlString.Constant<orders>
        {
            public orders()
                : base("Order")
            { }
        }

        public class shipments : PX.Data.BQL.BqlString.Constant<shipments>
        {
            public shipments()
                : base("Shipment")
            { }
        }

        /// <summary>
        /// BQL form of the code "M".
        /// </summary>
        public class manualCalcMethod : PX.Data.BQL.BqlString.Constant<manualCalcMethod>
        {
            public manualCalcMethod()
                : base("M")
            { }
        }
    }

    /// <summary>
    /// Constants related to the SS order mapping rule
    /// </summary>
    public class SSMappingRuleConstants
    {
        /// <summary>
        /// Display labels for mapping rule types; only NA differs, shown as "N/A" while "NA" is
        /// stored.
        /// </summary>
        [PXLocalizable]
        public class SSMappingRuleConstantsUI
        {
            public const string NA = "N/A";
            public const string Static = "Static";
            public const string Mapping = "Mapping";
            public const string Empty = "Empty";
        }

        /// <summary>
        /// Stored mapping rule codes that are compared in code; NA marks a field with no mapping.
        /// </summary>
        public const string NA = "NA";
        public const string Static = "Static";
        public const string Mapping = "Mapping";
        public const string Empty = "Empty";
    }

    /// <summary>
    /// Constants related to DorriDor Actions.
    /// </summary>
    public class SSDorriDorActionConstants
    {
        /// <summary>
        /// Display labels for actions, each identical to its stored code.
        /// </summary>
        [PXLocalizable]
        public class SSDorriDorActionConstantsUI
        {
            public const string Export = "Export";
            public const string Deletion = "Deletion";
            public const string ShipNotify = "ShipNotify";
            public const string ClearLog = "ClearLog";
            public const string UpdateDates = "UpdateDates";
        }

        /// <summary>
        /// Stored action codes written to logs; the deletion handler sets Deletion as the
        /// ActionName property.
        /// </summary>
        public const string Export = "Export";
        public const string Deletion = "Deletion";
        public const string ShipNotify = "ShipNotify";
        public const string ClearLog = "ClearLog";
        public const string UpdateDates = "UpdateDates";
    }

    /// <summary>
    /// Constants related to the DorriDor action entity.
    /// </summary>
    public class SSDorriDorActionEntityConstants
    {
        /// <summary>
        /// Display labels for the entity an action applies to.
        /// </summary>
        [PXLocalizable]
        public class SSDorriDorActionEntityConstantsUI
        {
            public const string Order = "Order";
            public const string ShipNotice = "ShipNotice";
        }

        /// <summary>
        /// Stored action entity codes, also available as BQL constants through order and
        /// shipNotice.
        /// </summary>
        public const string Order = "Order";
        public const string ShipNotice = "ShipNotice";

        public class order : PX.Data.BQL.BqlString.Constant<order>
        {
            public order()
                : base("Order")
            { }
        }

        public class shipNotice : PX.Data.BQL.BqlString.Constant<shipNotice>
        {
            public shipNotice()
                : base("ShipNotice")
            { }
        }
    }

    /// <summary>
    /// Constants.
    /// </summary>
    public class SSConstants
    {
        /// <summary>
        /// Separators with surrounding spaces, used to join parts of display text.
        /// </summary>
        public const string Hyphen = " - ";
        public const string Space = " ";
        /// <summary>
        /// Field names referenced as strings when reading record values by name.
        /// </summary>
        public const string LineNbr = "LineNbr";
        public const string InventoryID = "InventoryID";

        /// <summary>
        /// Screen identifiers for the mapping screen and the shipment screen.
        /// </summary>
        public const string MappingScreenID = "SS201000";
        public const string ShipmentScreenID = "SO302000";
        public const string Document = "Document";
        /// <summary>
        /// Name of the HTTP header that carries credentials.
        /// </summary>
        public const string Authorization = "Authorization";
        public const string Orders = "orders";
        /// <summary>
        /// Name of the shipment confirmation action, matched by its display text.
        /// </summary>
        public const string ConfirmShipments = "Confirm Shipment";
        public const string Action = "actionID";

        public const string Static = "Static";
        public const string NA = "NA";
        public const string Mapping = "Mapping";

        //SS Mapping Views
        public const string Order = "Order";
        public const string PaymentMethod = "Payment Method";
        public const string Customer = "Customer";
        public const string BillingContact = "Billing Contact";
        public const string ShippingContact = "Shipping Contact";
        public const string ShippingAddress = "Shipping Address";
        public const string StockItem = "Stock Item";
        public const string DocumentDetails = "Document Details";
        public const string Attributes = "Attributes";
        public const string Shipment = "Shipment";
        public const string Warehouse = "Warehouse";

        /// <summary>
        /// Upper-case aliases for weight units, so a unit code is recognised as pounds, ounces or
        /// grams when it equals one of these entries.
        /// </summary>
        public static readonly string[] PoundsUOMs = new[] { "POUND", "POUNDS", "LB", "LBS" };
        public static readonly string[] OuncesUOMs = new[] { "OUNCE", "OUNCES", "OZ" };
        public static readonly string[] GramsUOMs = new[] { "GRAMS", "GRAM", "G", "GR", "GM" };
        /// <summary>
        /// Further field and option names read by string name.
        /// </summary>
        public const string ContentType = "ContentType";
        public const string ContentTypeDesc = "ContentTypeDesc";
        public const string Other = "Other";
        public const string Status = "Status";
        public const string NoteID = "NoteID";
        public const string CuryFreightAmt = "CuryFreightAmt";
        public const string BAccountID = "BAccountID";
        public const string CountryID = "CountryID";
        public const string BillTo = "BillTo";
        public const string ShipTo = "ShipTo";
        public const string State = "State";
        public const string Option = "Option";
        public const string Name = "Name";

        /// <summary>
        /// Fragments joined into a page description, for example "Start Date: " + start + ", End
        /// Date: " + end + ", Page: " + 2.
        /// </summary>
        public const string StartDate = "Start Date: ";
        public const string EndDate = ", End Date: ";
        public const string Page = ", Page: ";
        /// <summary>
        /// The remote status meaning cancelled; the deletion handler does not block a delete when
        /// the returned status equals this exact lowercase text.
        /// </summary>
        public const string CancelOrder = "cancelled";
        public const string Information = "Information";
        public const string SiteCD = "SiteCD";
        public const string Descr = "Descr";
        /// <summary>
        /// Name of the user-defined ship-from location field; the Usr prefix follows the Acumatica
        /// naming rule for custom fields.
        /// </summary>
        public const string ShipFromLocation = "UsrSSShipFromLocation";
        public const string Pounds = "Pounds";
        public const string Ounces = "Ounces";
        public const string Grams = "Grams";
        public const string FreightAmt = "FreightAmt";
        public const string TaxAmt = "TaxAmt";
        public const string OrderNbr = "OrderNbr";
        /// <summary>
        /// Code "O" marks the sales order as the source of the freight amount.
        /// </summary>
        public const string FreightAmountSourceOrder = "O";
        public const string FreightPrice = "FreightPrice";
        /// <summary>
        /// Regular expression that matches any single character other than a letter, digit, space
        /// or hyphen; in "A/B#1" it matches "/" and "#".
        /// </summary>
        public const string RegularExp = "[^a-zA-Z0-9 -]";
    }

    /// <summary>
    /// Constants related to log levels.
    /// </summary>
    public class SSLogLevelsConstants
    {
        /// <summary>
        /// Display labels for log level filters, identical to the stored codes.
        /// </summary>
        [PXLocalizable]
        public class SSLogLevelsConstantsUI
        {
            public const string All = "All";
            public const string Info = "Info";
            public const string Error = "Error";
            public const string Warning = "Warning";
            public const string Debug = "Debug";
        }

        /// <summary>
        /// Stored log level codes; All covers every level.
        /// </summary>
        public const string All = "All";
        public const string Info = "Info";
        public const string Error = "Error";
        public const string Warning = "Warning";
        public const string Debug = "Debug";
    }

    /// <summary>
    /// Constants related to the Logger.
    /// </summary>
    public class SSLoggerConstants
    {
        /// <summary>
        /// Property names attached to log entries, matching the SSLoggerProperties members the
        /// deletion handler fills.
        /// </summary>
        public const string RequestId = "RequestID";
        public const string EntityType = "EntityType";
        public const string ActionName = "ActionName";
        public const string SalesOrderNbr = "SalesOrderNbr";
        public const string ShipmentNbr = "ShipmentNbr";
        public const string ShipNotifyData = "ShipNotifyData";
    }

    /// <summary>
    /// View name Constants
    /// </summary>
    public class SSViewNameConstants
    {
        /// <summary>
        /// Names of the views that hold mapped data, using the same text as the mapping view names
        /// in SSConstants.
        /// </summary>
        public const string Order = "Order";
        public const string Shipment = "Shipment";
        public const string DocumentDetails = "Document Details";
        public const string Customer = "Customer";
        public const string ShippingContact = "Shipping Contact";
        public const string ShippingAddress = "Shipping Address";
        public const string BillingContact = "Billing Contact";
        public const string PaymentMethod = "Payment Method";
        public const string CardAccountNo = "Card/Account No";
        public const string CashAccount = "Cash Account";
        public const string StockItem = "Stock Item";
        public const string Warehouse = "Warehouse";
        public const string Attributes = "Attributes";
    }
}
