/*
 * Option element of an item, with Name and Value written as CDATA. Weight is XmlIgnore, so it
 * never appears in the XML.
 */
using System.Xml.Serialization;

namespace DorriDor
{
    [XmlType(TypeName = "Option")]
    public class SSOption
    {
        [XmlElement("Name", typeof(CDATA))]
        public CDATA Name { get; set; }

        [XmlElement("Value", typeof(CDATA))]
        public CDATA Value { get; set; }

        [XmlIgnore]
        public decimal Weight { get; set; }
    }
}
