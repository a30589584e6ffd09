/*
 * Limits a string field to the export entities Order and Shipment, each stored and shown as the
 * same text.
 */
using PX.Data;

namespace DorriDor
{
    public class SSExportEntitiesAttribute : PXStringListAttribute
    {
        public SSExportEntitiesAttribute()
            : base(Pair("Order", "Order"),
                   Pair("Shipment", "Shipment")) { }
    }
}
