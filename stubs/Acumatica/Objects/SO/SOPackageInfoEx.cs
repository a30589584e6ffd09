// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. A package proposed by SOPackageEngine; nothing stores it, the add-on
// copies it into an SOPackageDetailEx.
namespace PX.Objects.SO
{
    public class SOPackageInfoEx
    {
        public virtual string BoxID { get; set; }
        public virtual int? InventoryID { get; set; }
        public virtual decimal? GrossWeight { get; set; }
        public virtual string WeightUOM { get; set; }
        public virtual decimal? Qty { get; set; }
        public virtual string QtyUOM { get; set; }
        public virtual decimal? DeclaredValue { get; set; }
    }
}
