// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Code values of inventory documents and unit conversions.
namespace PX.Objects.IN
{
    public static class INDocType
    {
        public const string Issue = "I";
        public const string Transfer = "T";

        public class issue : PX.Data.BQL.BqlString.Constant<issue> { public issue() : base(Issue) { } }
        public class transfer : PX.Data.BQL.BqlString.Constant<transfer> { public transfer() : base(Transfer) { } }
    }

    public static class INUnitType
    {
        /// <summary>Same type as INUnit.UnitType (short).</summary>
        public const short GlobalUnit = 3;
    }
}

namespace PX.Objects.IN.WMS
{
    // Keeps the namespace in the assembly for the add-on's using directive; nothing uses it.
    internal static class NamespaceMarker { }
}
