/*
 * Root Orders element of an order response. ToXml serializes it with XmlSerializer through an
 * SSUtf8StringWriter, writing each SSOrder as an Order child element and the page count as the
 * pages attribute.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace DorriDor
{
    [XmlRoot("Orders")]
    public class SSDorriDorOrderResponse : ISSOrderResponse
    {
        [XmlElement("Order")]
        public List<SSOrder> Orders { get; set; }

        [XmlAttribute("pages")]
        public int Pages { get; set; }

        public string ToXml()
        {
            var serializer = new XmlSerializer(typeof(SSDorriDorOrderResponse));

            using (var stringWriter = new SSUtf8StringWriter())
            {
                using (var writer = XmlWriter.Create(stringWriter))
                {
                    serializer.Serialize(writer, this);
                    return stringWriter.ToString();
                }
            }
        }
    }
}
