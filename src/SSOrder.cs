/*
 * Order element written inside the Orders response. Text members go out as CDATA sections through
 * the CDATA wrapper, amounts and the Gift flag as plain XmlSerializer values, Customer as a nested
 * block, and Items as an Items wrapper holding one Item per entry. The two dates are kept in
 * private DateTime fields and exposed to the serializer as formatted strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DorriDor.Orders;
using System.Xml.Serialization;

namespace DorriDor
{
    [XmlType(TypeName = "Order")]
    public class SSOrder
    {
        /// <summary>
        /// Backing value for OrderDate; being private, the field is not serialized itself and
        /// reaches the XML only through the string property.
        /// </summary>
        [XmlIgnore]
        DateTime _orderDate;

        [XmlIgnore]
        DateTime _lastModified;

        [XmlElement("OrderID", typeof(CDATA))]
        public CDATA OrderID { get; set; }
        
        [XmlElement("OrderNumber", typeof(CDATA))]
        public CDATA OrderNumber { get; set; }

        [XmlElement("OrderDate")]
        public string OrderDate { get => _orderDate.ToString("MM/dd/yyyy HH:mm", CultureInfo.InvariantCulture); set => _orderDate = DateTime.Parse(value); }

        [XmlElement("OrderStatus", typeof(CDATA))]
        public CDATA OrderStatus { get; set; }

        [XmlElement("LastModified")]
        public string LastModified { get => _lastModified.ToString("MM/dd/yyyy HH:mm", CultureInfo.InvariantCulture); set => _lastModified = DateTime.Parse(value); }

        [XmlElement("ShippingMethod", typeof(CDATA))]
        public CDATA ShippingMethod { get; set; }

        [XmlElement("PaymentMethod", typeof(CDATA))]
        public CDATA PaymentMethod { get; set; }

        [XmlElement("OrderTotal")]
        public decimal OrderTotal { get; set; }

        [XmlElement("TaxAmount")]
        public decimal TaxAmount { get; set; }

        [XmlElement("ShippingAmount")]
        public decimal ShippingAmount { get; set; }

        [XmlElement("CustomerNotes", typeof(CDATA))]
        public CDATA CustomerNotes { get; set; }

        [XmlElement("InternalNotes", typeof(CDATA))]
        public CDATA InternalNotes { get; set; }

        [XmlElement("Gift")]
        public bool Gift { get; set; }

        [XmlElement("GiftMessage", typeof(CDATA))]
        public CDATA GiftMessage { get; set; }

        [XmlElement("CustomField1", typeof(CDATA))]
        public CDATA CustomField1 { get; set; }

        [XmlElement("CustomField2", typeof(CDATA))]
        public CDATA CustomField2 { get; set; }

        [XmlElement("CustomField3", typeof(CDATA))]
        public CDATA CustomField3 { get; set; }

        [XmlElement("RequestedWarehouse", typeof(CDATA))]
        public CDATA RequestedWarehouse { get; set; }

        [XmlElement("Source", typeof(CDATA))]
        public CDATA Source { get; set; }

        [XmlElement("Customer")]
        public SSCustomer Customer { get; set; }

        /// <summary>
        /// With no XmlArray attribute, the wrapper element takes the property name, giving an Items
        /// element that holds one Item element per list entry.
        /// </summary>
        [XmlArrayItem("Item")]
        public List<SSItem> Items { get; set; }
    }
}
