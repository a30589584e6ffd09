/*
 * Address block of a ship notice, written as eight CDATA text elements. It has no XmlType
 * attribute, so its element name comes from the XmlElement("Recipient") on SSShipNotice.Recipient.
 * It has the same fields as SSShipTo except Phone.
 */
using System.Xml.Serialization;


namespace DorriDor
{
    public class SSRecipient
    {
        [XmlElement("Name", typeof(CDATA))]
        public CDATA Name { get; set; }

        [XmlElement("Company", typeof(CDATA))]
        public CDATA Company { get; set; }

        [XmlElement("Address1", typeof(CDATA))]
        public CDATA Address1 { get; set; }

        [XmlElement("Address2", typeof(CDATA))]
        public CDATA Address2 { get; set; }

        [XmlElement("City", typeof(CDATA))]
        public CDATA City { get; set; }

        [XmlElement("State", typeof(CDATA))]
        public CDATA State { get; set; }

        [XmlElement("PostalCode", typeof(CDATA))]
        public CDATA PostalCode { get; set; }

        [XmlElement("Country", typeof(CDATA))]
        public CDATA Country { get; set; }
    }
}
