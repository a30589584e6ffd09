using System.Collections.Generic;
using System.Xml.Serialization;

namespace DorriDor.Orders
{
    /// <summary>
    /// Contains product data for each item contained in the order.
    /// </summary>
    [XmlType("Item")]
    public class SSItem
    {
        /// <summary>
        /// Gets or sets the line item identifier.
        /// </summary>
        /// <value>
        /// The line item identifier.
        /// </value>
        [XmlElement(@"LineItemID", typeof(CDATA))]
        public CDATA LineItemId { get; set; }

        /// <summary>
        /// Gets or sets the sku.
        /// </summary>
        /// <value>
        /// The sku.
        /// </value>
        [XmlElement(@"SKU", typeof(CDATA))]
        public CDATA SKU { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [XmlElement(@"Name", typeof(CDATA))]
        public CDATA Name { get; set; }

        /// <summary>
        /// Gets or sets the image URL.
        /// </summary>
        /// <value>
        /// The image URL.
        /// </value>
        [XmlElement(@"ImageUrl", typeof(CDATA))]
        public CDATA ImageUrl { get; set; }
        
        /// <summary>
        /// Gets or sets the weight.
        /// </summary>
        /// <value>
        /// The weight.
        /// </value>
        [XmlElement(@"Weight")]
        public decimal Weight { get; set; }

        /// <summary>
        /// Gets or sets the weight units.
        /// </summary>
        /// <value>
        /// The weight units.
        /// </value>
        [XmlElement(@"WeightUnits")]
        public Units WeightUnits { get; set; }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>
        /// The quantity.
        /// </value>
        [XmlElement(@"Quantity")]
        public int Quantity { get; set; }

        /// <summary>
        /// Gets or sets the unit price.
        /// </summary>
        /// <value>
        /// The unit price.
        /// </value>
        [XmlElement(@"UnitPrice")]
        public decimal UnitPrice { get; set; }

        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        /// <value>
        /// The location.
        /// </value>
        [XmlElement(@"Location", typeof(CDATA))]
        public CDATA Location { get; set; }

        /// <summary>
        /// Gets or sets the adjustment.
        /// </summary>
        /// <value>
        /// The adjustment.
        /// </value>
        [XmlElement(@"Adjustment")]
        public bool Adjustment { get; set; }

        /// <summary>
        /// Gets or sets the item options.
        /// </summary>
        /// <value>
        /// The options.
        /// </value>
        [XmlArrayItem("Option")]
        public List<SSOption> Options { get; set; }
    }
}
