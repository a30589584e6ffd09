/*
 * Customer element of an order: a CDATA customer code followed by the nested BillTo and ShipTo
 * blocks.
 */
using System.Xml.Serialization;

namespace DorriDor
{
    [XmlType(TypeName = "Customer")]
    public class SSCustomer
    {
        [XmlElement("CustomerCode", typeof(CDATA))]
        public CDATA CustomerCode { get; set; }

        [XmlElement("BillTo")]
        public SSBillTo BillTo { get; set; }

        [XmlElement("ShipTo")]
        public SSShipTo ShipTo { get; set; }
    }
}
