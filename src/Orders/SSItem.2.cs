namespace DorriDor.Orders
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
  [XmlType(TypeName = "Item")]
    public class SSItem
    {
    [XmlElement("LineItemID", typeof (CDATA))]
    public CDATA LineItemId { get; set; }

    [XmlElement("SKU", typeof (CDATA))]
    public CDATA SKU { get; set; }

    [XmlElement("Name", typeof (CDATA))]
    public CDATA Name { get; set; }

    [XmlElement("ImageUrl", typeof (CDATA))]
    public CDATA ImageUrl { get; set; }

    [XmlElement("Weight")]
    public decimal Weight { get; set; }

    [XmlElement("WeightUnits")]
    public Units WeightUnits { get; set; }

    [XmlElement("Quantity")]
    public int Quantity { get; set; }

    [XmlElement("UnitPrice")]
    public decimal UnitPrice { get; set; }

    [XmlElement("Location", typeof (CDATA))]
    public CDATA Location { get; set; }
    
    [XmlElement("Adjustment")]
    public bool Adjustment { get; set; }   
    [XmlArrayItem("Option")]
    public List<SSOption> Options { get; set; }
  }
}
