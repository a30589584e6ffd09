/*
 * Ship notice element: text members go out as CDATA, the recipient and items as nested blocks, and
 * the notify flag and two dates are held in private fields exposed to the serializer as strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DorriDor.Shipment;
using System.Xml.Serialization;

namespace DorriDor
{
    [Serializable]
    [XmlType(TypeName = "ShipNotice")]
    public class SSShipNotice
    {
        [XmlElement("OrderID", typeof(CDATA))]
        public CDATA OrderId { get; set; }
        
        [XmlElement("OrderNumber", typeof(CDATA))]
        public CDATA OrderNumber { get; set; }

        [XmlElement("CustomerCode", typeof(CDATA))]
        public CDATA CustomerCode { get; set; }  

        [XmlElement("InternalNotes", typeof(CDATA))]
        public CDATA InternalNotes { get; set; }

        /// <summary>
        /// The setter accepts only what bool.TryParse accepts, "true" or "false" in any letter case
        /// with surrounding whitespace. Anything else, such as "1", "yes" or null, becomes false
        /// rather than failing. The getter uses bool.ToString, so the element reads "True" or
        /// "False".
        /// </summary>
        [XmlElement("NotifyCustomer")]
        public string NotifyCustomer { get => _notifyCustomer.ToString(); set => _notifyCustomer = bool.TryParse(value, out var _value) && _value; }

        [XmlIgnore]
        bool _notifyCustomer;

        /// <summary>
        /// Uses the same month-first format as the order dates but parses with the invariant
        /// culture, so a written value reads back the same apart from the dropped seconds. ShipDate
        /// below works the same way.
        /// </summary>
        [XmlElement("LabelCreateDate")]
        public string LabelCreateDate { get => _createDate.ToString("MM/dd/yyyy HH:mm", CultureInfo.InvariantCulture); set => _createDate = DateTime.Parse(value, CultureInfo.InvariantCulture); }

        [XmlIgnore]
        DateTime _createDate;

        [XmlElement("ShipDate")]
        public string ShipDate { get => _shipDate.ToString("MM/dd/yyyy HH:mm", CultureInfo.InvariantCulture); set => _shipDate = DateTime.Parse(value, CultureInfo.InvariantCulture); }

        [XmlIgnore]
        DateTime _shipDate;

        [XmlElement("Carrier", typeof(CDATA))]
        public CDATA Carrier { get; set; }

        [XmlElement("Service", typeof(CDATA))]
        public CDATA Service { get; set; }

        [XmlElement("TrackingNumber", typeof(CDATA))]
        public CDATA TrackingNumber { get; set; }

        [XmlElement("ShippingCost")]
        public decimal ShippingCost{ get; set; }

        [XmlElement("Recipient")]
        public SSRecipient Recipient { get; set; }

        [XmlArrayItem("Item")]
        public List<SSItem> Items { get; set; }
    }
}
