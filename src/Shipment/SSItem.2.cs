namespace DorriDor.Shipment
{
  public class SSItem
  {
    [System.Xml.Serialization.XmlElement("LineItemID", typeof (CDATA))]
    public CDATA LineItemId { get; set; }

    [System.Xml.Serialization.XmlElement("SKU", typeof (CDATA))]
    public CDATA SKU { get; set; }

    [System.Xml.Serialization.XmlElement("Name", typeof (CDATA))]
    public CDATA Name { get; set; }

    [System.Xml.Serialization.XmlElement("Quantity")]
    public int Quantity { get; set; }
  }
}
