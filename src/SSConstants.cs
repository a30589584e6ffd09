#region

using PX.Common;
using PX.Data;

#endregion

namespace DorriDor
{
    public class SSConstants
    {
        public const string Hypen = " - ";
        public const string Space = " ";
        public const string LineNbr = "LineNbr";
        public const string InventoryID = "InventoryID";
        public const string MappingScreenID = "SS201000";
        public const string ShipmentScreenID = "SO302000";

        //Screen Names. Call them like AR301000.Document
        public const string Document = "Document";
        public const string Authorization = "Authorization";
        public const string Orders = "orders";
        public const string ConfirmShipments = "Confirm Shipment";
        public const string Action = "actionID";
        public const string Static = "Static";
        public const string NA = "NA";
        public const string Mapping = "Mapping";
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
        public const string StartDate = "Start Date: ";
        public const string EndDate = ", End Date: ";
        public const string Page = ", Page: ";
        public const string CancelOrder = "cancelled";
        public const string Information = "Information";
        public const string SiteCD = "SiteCD";
        public const string Descr = "Descr";
        public const string ShipFromLocation = "UsrSSShipFromLocation";

        // Fields used for the package object
        public const string Pounds = "Pounds";
        public const string Ounces = "Ounces";
        public const string Grams = "Grams";
        public const string FreightAmt = "FreightAmt";
        public const string TaxAmt = "TaxAmt";
        public const string OrderNbr = "OrderNbr";
    }

    public class SSMappingRuleConstants
    {
        public const string NA = "NA";
        public const string Static = "Static";
        public const string Mapping = "Mapping";
        public const string Empty = "Empty";

        [PXLocalizable]
        public class SSMappingRuleConstantsUI
        {
            public const string NA = "N/A";
            public const string Static = "Static";
            public const string Mapping = "Mapping";
            public const string Empty = "Empty";
        }
    }

    public class SSExportEntitesConstants
    {
        public const string Order = "Order";
        public const string Shipment = "Shipment";
        public const string Manual = "M";

        [PXLocalizable]
        public class SSExportEntitesConstantsUI
        {
            public const string Orders = "Order";
            public const string Shipments = "Shipment";
        }

        #region Constants

        public class orders : PX.Data.Constant<string>
        {
            public orders() : base(SSExportEntitesConstantsUI.Orders) 
            {
            }
        }

        public class shipments : PX.Data.Constant<string>
        {
            public shipments() : base(SSExportEntitesConstantsUI.Shipments) 
            {
            }
        }

        public class manualCalcMethod : PX.Data.Constant<string>
        {
            public manualCalcMethod() : base(Manual) 
            {
            }
        }

        #endregion
    }

    public class SSLogLevelsConstants
    {
        public const string All = "All";
        public const string Info = "Info";
        public const string Error = "Error";
        public const string Warning = "Warning";
        public const string Debug = "Debug";

        //Localizable constants
        [PXLocalizable]
        public class SSLogLevelsConstantsUI
        {
            public const string All = "All";
            public const string Info = "Info";
            public const string Error = "Error";
            public const string Warning = "Warning";
            public const string Debug = "Debug";
        }
    }

    public class SSDorriDorActionEntityConstants
    {
        public const string Order = "Order";
        public const string ShipNotice = "ShipNotice";

        //Localizable constants
        [PXLocalizable]
        public class SSDorriDorActionEntityConstantsUI
        {
            public const string Order = "Order";
            public const string ShipNotice = "ShipNotice";
        }

        #region Constants

        public class order : PX.Data.Constant<string>
        {
            public order() : base(SSDorriDorActionEntityConstantsUI.Order)
            {
            }
        }

        public class shipNotice : PX.Data.Constant<string>
        {
            public shipNotice() : base(SSDorriDorActionEntityConstantsUI.ShipNotice)
            {
            }
        }

        #endregion
    }

    public class SSDorriDorActionConstants
    {
        public const string Export = "Export";
        public const string Deletion = "Deletion";
        public const string ShipNotify = "ShipNotify";
        public const string ClearLog = "ClearLog";

        //Localizable constants
        [PXLocalizable]
        public class SSDorriDorActionConstantsUI
        {
            public const string Export = "Export";
            public const string Deletion = "Deletion";
            public const string ShipNotify = "ShipNotify";
            public const string ClearLog = "ClearLog";
        }
    }

    public class SSApiRequestConstants
    {
        public const string UrlForOrder = "https://ssapi.dorridor.com/orders?orderNumber={0}";
        public const string UrlForOrderDeletion = "https://ssapi.dorridor.com/orders/{0}";
        public const string BasicAuthorizationMethod = "Basic";
        public const string ApplicationJson = "application/json";
        public const string Post = "POST";
        public const string Get = "GET";
    }

    public class SSLoggerConstants
    {
        public const string RequestId = "RequestID";
        public const string EntityType = "EntityType";
        public const string ActionName = "ActionName";
        public const string SalesOrderNbr = "SalesOrderNbr";
        public const string ShipmentNbr = "ShipmentNbr";
        public const string ShipNotifyData = "ShipNotifyData";
    }

    public class SSViewNameConstants
    {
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
