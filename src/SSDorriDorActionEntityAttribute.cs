/*
 * Limits a string field to the action entities Order and ShipNotice, each stored and shown as the
 * same text.
 */
using PX.Data;

namespace DorriDor
{
    public class SSDorriDorActionEntityAttribute : PXStringListAttribute
    {
        public SSDorriDorActionEntityAttribute()
            : base(Pair("Order", "Order"),
                   Pair("ShipNotice", "ShipNotice")) { }
    }
}
