/*
 * Bill-to contact block of an order's Customer, serialized under the type name BillTo. Each of its
 * four text fields is written as a CDATA section through the CDATA wrapper.
 */
using System.Xml.Serialization;

namespace DorriDor
{
    [XmlType(TypeName = "BillTo")]
    public class SSBillTo
    {
        [XmlElement("Name", typeof(CDATA))]
        public CDATA Name { get; set; }

        [XmlElement("Company", typeof(CDATA))]
        public CDATA Company { get; set; }

        [XmlElement("Phone", typeof(CDATA))]
        public CDATA Phone { get; set; }

        [XmlElement("Email", typeof(CDATA))]
        public CDATA Email { get; set; }
    }
}
