/*
 * Describes the expected XML layout of two message kinds, Order and ShipNotice, as flat lists of
 * mapping entries. Each entry gives a field name, a slash-separated element path, whether the
 * element is required, whether it is a container, and, for some leaves, a MaxAllowed value.
 * GetFields is the only public entry point: it picks a layout by action type and builds a new list
 * on every call. Field names repeat across branches, such as Name under BillTo, ShipTo, Item and
 * Option, so entries are told apart by XPath rather than by name.
 */
using System.Collections.Generic;
using PX.Data;

namespace DorriDor
{
    /// <summary>
    /// Both list fields are reassigned on every schema build, and nothing in this class reads them
    /// except the return that follows. The result of GetFields therefore never depends on earlier
    /// calls, although concurrent calls on one instance write the same fields.
    /// </summary>
    public class SSDorriDorMappingFieldHelper
    {
        /// <summary>
        /// Holds the last order layout built, 55 entries. Each call replaces it with a fresh list,
        /// so a list handed out earlier is not altered by later builds.
        /// </summary>
        List<SSDorriDorMappingField> _orderFields;
        /// <summary>
        /// Holds the last ship-notice layout built, 29 entries, and is replaced the same way on
        /// every call.
        /// </summary>
        List<SSDorriDorMappingField> _shipmentFields;

        /// <summary>
        /// Returns the layout for an action type: "Order" gives the order layout and "ShipNotice"
        /// the ship-notice layout. Because each call builds a new list, two calls never return the
        /// same instance.
        /// </summary>
        public IEnumerable<SSDorriDorMappingField> GetFields(string actionType)
        {
            // The string switch is ordinal and case-sensitive, so "order" or "Orders" falls to the
            // default branch, and a null actionType does as well.
            switch(actionType)
            {
                case "Order":
                    return this.GetOrdersSchema();
                case "ShipNotice":
                    return this.GetShipNoticeSchema();
                // Any other value throws PXArgumentException instead of returning an empty layout,
                // so callers must pass one of the two known names.
                default: throw new PXArgumentException();
            }
        }

        /// <summary>
        /// Builds the order layout: 55 entries, 9 of them containers (Orders, Order, Customer,
        /// BillTo, ShipTo, Items, Item, Options, Option). Each container is listed before the
        /// entries beneath it. For example, Orders/Order/Items comes first, then
        /// Orders/Order/Items/Item, then Orders/Order/Items/Item/SKU, so walking the list in order
        /// meets a parent path before its children.
        /// </summary>
        IEnumerable<SSDorriDorMappingField> GetOrdersSchema()
        {
                // Entries that set no MaxAllowed keep the initial value SSDorriDorMappingField
                // gives that property; these include every container and leaves such as OrderDate,
                // OrderTotal, Email, Country, Quantity and UnitPrice. Required is set per entry
                // with no link to the parent's flag: Items is required while Item and Options are
                // not, yet Name and Value under Option are required.
                _orderFields = new List<SSDorriDorMappingField>
                {
                    new SSDorriDorMappingField{Field = "Orders", XPath = "Orders", Required = true, IsContainer=true},
                    new SSDorriDorMappingField{Field = "Order",  XPath = "Orders/Order", Required = true, IsContainer= true},

                    new SSDorriDorMappingField{Field = "OrderID",XPath = "Orders/Order/OrderID",Required = true,  IsContainer = false, MaxAllowed = 50},
                    new SSDorriDorMappingField{Field = "OrderNumber",XPath = "Orders/Order/OrderNumber",Required = true,  IsContainer = false, MaxAllowed = 50},
                    new SSDorriDorMappingField{Field = "OrderDate", XPath = "Orders/Order/OrderDate",Required = true,  IsContainer = false},
                    new SSDorriDorMappingField{Field = "OrderStatus",XPath = "Orders/Order/OrderStatus",Required = true,  IsContainer = false, MaxAllowed = 50},
                    new SSDorriDorMappingField{Field = "LastModified",XPath = "Orders/Order/LastModified",Required = true,  IsContainer = false},
                    new SSDorriDorMappingField{Field = "ShippingMethod",XPath = "Orders/Order/ShippingMethod",Required = false,  IsContainer = false, MaxAllowed = 100},
                    new SSDorriDorMappingField{Field = "PaymentMethod",XPath = "Orders/Order/PaymentMethod",Required = false,  IsContainer = false, MaxAllowed = 50},
                    new SSDorriDorMappingField{Field = "OrderTotal",XPath = "Orders/Order/OrderTotal",Required = true,  IsContainer = false},
                    new SSDorriDorMappingField{Field = "TaxAmount",XPath = "Orders/Order/TaxAmount",Required = false,  IsContainer = false},
                    new SSDorriDorMappingField{Field = "ShippingAmount",XPath = "Orders/Order/ShippingAmount",Required = true,  IsContainer = false},

                    new SSDorriDorMappingField{Field = "CustomerNotes",XPath = "Orders/Order/CustomerNotes",Required = false,  IsContainer = false, MaxAllowed = 1000},
                    new SSDorriDorMappingField{Field = "InternalNotes",XPath = "Orders/Order/InternalNotes",Required = false,  IsContainer = false, MaxAllowed = 1000},
                    new SSDorriDorMappingField{Field = "Gift",XPath = "Orders/Order/Gift",Required = false,  IsContainer = false},
                    new SSDorriDorMappingField{Field = "GiftMessage",XPath = "Orders/Order/GiftMessage",Required = false,  IsContainer = false, MaxAllowed = 1000 },
                    new SSDorriDorMappingField{Field = "CustomField1",XPath = "Orders/Order/CustomField1",Required = false,  IsContainer = false, MaxAllowed = 100 },
                    new SSDorriDorMappingField{Field = "CustomField2",XPath = "Orders/Order/CustomField2",Required = false,  IsContainer = false, MaxAllowed = 100 },
                    new SSDorriDorMappingField{Field = "CustomField3",XPath = "Orders/Order/CustomField3",Required = false,  IsContainer = false, MaxAllowed = 100 },
                    new SSDorriDorMappingField{Field = "RequestedWarehouse",XPath = "Order/Order/RequestedWarehouse",Required = false,  IsContainer = false, MaxAllowed = 1000 },
                    new SSDorriDorMappingField{Field = "Source",XPath = "Orders/Order/Source",Required = false,  IsContainer = false, MaxAllowed = 50 },

                    new SSDorriDorMappingField{Field = "Customer", XPath = "Orders/Order/Customer", Required = true, IsContainer= true},
                    new SSDorriDorMappingField{Field = "CustomerCode",XPath = "Orders/Order/Customer/CustomerCode",Required = true,  IsContainer = false, MaxAllowed = 100 },

                    new SSDorriDorMappingField{Field = "BillTo", XPath = "Orders/Order/Customer/BillTo", Required = true, IsContainer= true},
                    new SSDorriDorMappingField{Field = "Name",XPath = "Orders/Order/Customer/BillTo/Name",Required = true,  IsContainer = false, MaxAllowed = 100 },
                    new SSDorriDorMappingField{Field = "Company",XPath = "Orders/Order/Customer/BillTo/Company",Required = false,  IsContainer = false , MaxAllowed = 100 },
                    new SSDorriDorMappingField{Field = "Phone",XPath = "Orders/Order/Customer/BillTo/Phone",Required = false,  IsContainer = false , MaxAllowed = 50 },
                    new SSDorriDorMappingField{Field = "Email",XPath = "Orders/Order/Customer/BillTo/Email",Required = false,  IsContainer = false },

                    new SSDorriDorMappingField{Field = "ShipTo", XPath = "Orders/Order/Customer/ShipTo", Required = true, IsContainer= true},
                    new SSDorriDorMappingField{Field = "Name",XPath = "Orders/Order/Customer/ShipTo/Name",Required = true,  IsContainer = false, MaxAllowed = 100 },
                    new SSDorriDorMappingField{Field = "Company",XPath = "Orders/Order/Customer/ShipTo/Company",Required = false,  IsContainer = false, MaxAllowed = 100 },
                    new SSDorriDorMappingField{Field = "Address1",XPath = "Orders/Order/Customer/ShipTo/Address1",Required = true,  IsContainer = false, MaxAllowed = 200 },
                    new SSDorriDorMappingField{Field = "Address2",XPath = "Orders/Order/Customer/ShipTo/Address2",Required = false,  IsContainer = false, MaxAllowed = 200 },
                    new SSDorriDorMappingField{Field = "City",XPath = "Orders/Order/Customer/ShipTo/City",Required = true,  IsContainer = false, MaxAllowed = 100 },
                    new SSDorriDorMappingField{Field = "State",XPath = "Orders/Order/Customer/ShipTo/State",Required = true,  IsContainer = false, MaxAllowed = 100 },
                    new SSDorriDorMappingField{Field = "PostalCode",XPath = "Orders/Order/Customer/ShipTo/PostalCode",Required = true,  IsContainer = false, MaxAllowed = 50 },
                    new SSDorriDorMappingField{Field = "Country",XPath = "Orders/Order/Customer/ShipTo/Country",Required = true,  IsContainer = false },
                    new SSDorriDorMappingField{Field = "Phone",XPath = "Orders/Order/Customer/ShipTo/Phone",Required = false,  IsContainer = false , MaxAllowed = 50 },

                    new SSDorriDorMappingField{Field = "Items", XPath = "Orders/Order/Items", Required = true, IsContainer= true},
                    new SSDorriDorMappingField{Field = "Item",  XPath = "Orders/Order/Items/Item", Required = false, IsContainer= true},

                    new SSDorriDorMappingField{Field = "LineItemID",XPath = "Orders/Order/Items/Item/LineItemID",Required = false,  IsContainer = false, MaxAllowed = 50 },
                    new SSDorriDorMappingField{Field = "SKU",XPath = "Orders/Order/Items/Item/SKU",Required = true,  IsContainer = false, MaxAllowed = 100 },
                    new SSDorriDorMappingField{Field = "Name",XPath = "Orders/Order/Items/Item/Name",Required = true,  IsContainer = false, MaxAllowed = 200 },
                    new SSDorriDorMappingField{Field = "ImageUrl",XPath = "Orders/Order/Items/Item/ImageUrl",Required = false,  IsContainer = false },
                    new SSDorriDorMappingField{Field = "Weight",XPath = "Orders/Order/Items/Item/Weight",Required = false,  IsContainer = false },
                    new SSDorriDorMappingField{Field = "WeightUnits",XPath = "Orders/Order/Items/Item/WeightUnits",Required = false,  IsContainer = false },
                    new SSDorriDorMappingField{Field = "Quantity",XPath = "Orders/Order/Items/Item/Quantity",Required = true,  IsContainer = false },
                    new SSDorriDorMappingField{Field = "UnitPrice",XPath = "Orders/Order/Items/Item/UnitPrice",Required = true,  IsContainer = false },
                    new SSDorriDorMappingField{Field = "Location",XPath = "Orders/Order/Items/Item/Location",Required = false,  IsContainer = false, MaxAllowed = 100 },
                    new SSDorriDorMappingField{Field = "Adjustment",XPath = "Orders/Order/Items/Item/Adjustment",Required = false,  IsContainer = false },

                    new SSDorriDorMappingField{Field = "Options", XPath = "Orders/Order/Items/Item/Options", Required = false, IsContainer= true},
                    new SSDorriDorMappingField{Field = "Option",  XPath = "Orders/Order/Items/Item/Options/Option", Required = false, IsContainer= true},
                    new SSDorriDorMappingField{Field = "Name",XPath = "Orders/Order/Items/Item/Options/Option/Name",Required = true,  IsContainer = false, MaxAllowed = 100 },
                    new SSDorriDorMappingField{Field = "Value",XPath = "Orders/Order/Items/Item/Options/Option/Value",Required = true,  IsContainer = false, MaxAllowed = 100 },
                    new SSDorriDorMappingField{Field = "Weight",XPath = "Orders/Order/Items/Item/Options/Option/Weight",Required = false,  IsContainer = false },
                };
                // The caller receives the same instance now stored in _orderFields, until the next
                // call replaces that field.
                return _orderFields;
        }

        /// <summary>
        /// Builds the ship-notice layout: 29 entries, 4 of them containers (ShipNotice, Recipient,
        /// Items, Item). Recipient/Name is the only leaf with Required set to true, and no entry
        /// sets MaxAllowed, so every entry keeps that property at its initial value.
        /// </summary>
        IEnumerable<SSDorriDorMappingField> GetShipNoticeSchema()
        {
            // As in the order layout, each container comes before its children. Name appears
            // twice, under ShipNotice/Recipient and under ShipNotice/Items/Item, so the two
            // entries differ only by XPath.
            _shipmentFields = new List<SSDorriDorMappingField>
            {
                new SSDorriDorMappingField {Field = "ShipNotice",XPath = "ShipNotice", Required = true, IsContainer = true},
                new SSDorriDorMappingField {Field = "OrderID",XPath = "ShipNotice/OrderID", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "Order Number",XPath = "ShipNotice/OrderNumber", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "CustomerCode",XPath = "ShipNotice/CustomerCode", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "CustomerNotes",XPath = "ShipNotice/CustomerNotes", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "InternalNotes",XPath = "ShipNotice/InternalNotes", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "NotesToCustomer",XPath = "ShipNotice/NotesToCustomer", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "NotifyCustomer",XPath = "ShipNotice/NotifyCustomer", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "LabelCreateDate",XPath = "ShipNotice/LabelCreateDate", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "ShipDate",XPath = "ShipNotice/ShipDate", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "Carrier",XPath = "ShipNotice/Carrier", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "Service",XPath = "ShipNotice/Service", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "TrackingNumber",XPath = "ShipNotice/TrackingNumber", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "ShippingCost",XPath = "ShipNotice/ShippingCost", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "Recipient",XPath = "ShipNotice/Recipient", Required = true, IsContainer = true},
                new SSDorriDorMappingField {Field = "Name",XPath = "ShipNotice/Recipient/Name", Required = true, IsContainer = false},
                new SSDorriDorMappingField {Field = "Company",XPath = "ShipNotice/Recipient/Company", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "Address1",XPath = "ShipNotice/Recipient/Address1", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "Address2",XPath = "ShipNotice/Recipient/Address2", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "City",XPath = "ShipNotice/Recipient/City", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "State",XPath = "ShipNotice/Recipient/State", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "PostalCode",XPath = "ShipNotice/Recipient/PostalCode", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "Country",XPath = "ShipNotice/Recipient/Country", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "Items",XPath = "ShipNotice/Items", Required = true, IsContainer = true},
                new SSDorriDorMappingField {Field = "Item",XPath = "ShipNotice/Items/Item", Required = true, IsContainer = true},
                new SSDorriDorMappingField {Field = "LineItemID",XPath = "ShipNotice/Items/Item/LineItemID", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "SKU",XPath = "ShipNotice/Items/Item/SKU", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "Name",XPath = "ShipNotice/Items/Item/Name", Required = false, IsContainer = false},
                new SSDorriDorMappingField {Field = "Quantity",XPath = "ShipNotice/Items/Item/Quantity", Required = false, IsContainer = false},
            };
            // The caller receives the same instance now held in _shipmentFields, until the next
            // call replaces it.
            return _shipmentFields;
        }
    }
}
