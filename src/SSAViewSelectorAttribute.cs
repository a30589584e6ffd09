/*
 * Supplies a lookup of mapping view names for the SSMappingMaint graph. The selector stores and
 * shows viewDisplayName. It lists one mapping-field row per view for the current export entity. It
 * also skips the base check that a typed value exists in that list.
 */
using System.Collections;
using System.Linq;
using PX.Data;

namespace DorriDor
{
    public class SSAViewSelectorAttribute : PXCustomSelectorAttribute
    {
        public SSAViewSelectorAttribute()
            : base(typeof(SSAcumaticaMappingField.viewDisplayName), typeof(SSAcumaticaMappingField.viewDisplayName)) { }


        /// <summary>
        /// Left empty, so the base selector's check that the value is among the records never runs.
        /// </summary>
        public override void FieldVerifying(PXCache sender, PXFieldVerifyingEventArgs e)
        {
             //do nothing here Cause We need to override the base class method and do nothing with it
        }

        protected virtual IEnumerable GetRecords()
        {
            var graph = (SSMappingMaint)_Graph;

            var exportEntity = graph.MappingSetupFilter.Current?.MappingAcumaticaExportEntity;

            // Grouping by ViewName and keeping the first row gives one entry per view. The export
            // entity is null when no filter row is current.
            return graph
                .AcumaticaFields.Select(exportEntity)
                .RowCast<SSAcumaticaMappingField>()
                .GroupBy(i => i.ViewName)
                .Select(i => i.First())
                .ToList();
        }
    }
}
