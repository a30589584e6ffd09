// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Field Services extension of sales order lines; the module is off, so
// the extension is inactive and adds nothing.
using PX.Data;
using PX.Objects.SO;

namespace PX.Objects.FS
{
    public sealed class FSxSOLine : PXCacheExtension<SOLine>
    {
        public static bool IsActive() => false;
    }
}
