using PX.Data;

namespace DorriDor
{
    public class SSExportEntitiesAttribute : PXStringListAttribute
    {
        public SSExportEntitiesAttribute() : base(
            Pair("Order", "Order"),
            Pair("Shipment", "Shipment"))
        {
        }
    }
}
