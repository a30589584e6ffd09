/*
 * Mass units, each mapped by attribute to the text it takes in XML serialization.
 */
using System.Xml.Serialization;

namespace DorriDor.Orders
{
  public enum Units
  {
    [XmlEnum(Name = "")]
    NotDefined,

    [XmlEnum(Name = "Pounds")]
    Pounds,

    [XmlEnum(Name = "Ounces")]
    Ounces,

    [XmlEnum(Name = "Grams")]
    Grams
  }
}
