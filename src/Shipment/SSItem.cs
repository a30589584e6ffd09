using System.Xml.Serialization;

namespace DorriDor.Shipment
{
    /// <summary>
    /// Contains product data for each item contained in the order.
    /// </summary>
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
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>
        /// The quantity.
        /// </value>
        [XmlElement(@"Quantity")]
        public int Quantity { get; set; }
    }
}
