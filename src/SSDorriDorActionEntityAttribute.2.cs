using PX.Data;

namespace DorriDor
{
    public class SSDorriDorActionEntityAttribute : PXStringListAttribute
    {
        public SSDorriDorActionEntityAttribute() : base(new System.Tuple<string, string>[]{
            Pair("Order", "Order"),
            Pair("ShipNotice", "ShipNotice")})
        {
        }
    }
}
