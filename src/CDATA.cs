/*
 * Wraps one string so XmlSerializer writes it as a CDATA section inside the element named by the
 * owning member, and reads it back as that element's text. The SS serialization types in this
 * namespace use it to mark their text members.
 */
using System.Xml.Schema;
using System.Xml.Serialization;


namespace DorriDor
{
    // Produces output in the form <name><![CDATA[value]]></name>
    public class CDATA : IXmlSerializable
    {
        string text;

        public CDATA()
        {
        }

        public CDATA(string text)
        {
            this.text = text;
        }

        public string Text
        {
            get
            {
                return text;
            }
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return (null);
        }

        void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
            text = reader.ReadString();
            // Moves past the end tag that ReadString stops at, so the serializer resumes at the
            // next sibling element.
            reader.Read();
        }

        void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteCData(text);
        }

        public override string ToString()
        {
            return text;
        }
    }
}
