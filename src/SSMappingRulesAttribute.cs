/*
 * Limits a string field to four mapping-rule codes, NA, Static, Mapping and Empty, each shown with
 * its display label.
 */
using PX.Data;
using PX.Objects.AR;

namespace  DorriDor
{

    public class SSMappingRulesAttribute : PXStringListAttribute
    {
        public SSMappingRulesAttribute() : base(
            Pair("NA", "N/A"),
            Pair("Static", "Static"),
            Pair("Mapping", "Mapping"),
            Pair("Empty", "Empty")
        )
        { }
    }
}
