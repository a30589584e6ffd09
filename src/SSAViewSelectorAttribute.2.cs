using PX.Data;
using System.Collections;
using System.Linq;

namespace DorriDor
{
    public class SSAViewSelectorAttribute : PXCustomSelectorAttribute
    {
        public SSAViewSelectorAttribute()
           : base(typeof(SSAcumaticaMappingField.viewDisplayName), typeof(SSAcumaticaMappingField.viewDisplayName)) 
        {}

        public override void FieldVerifying(PXCache sender, PXFieldVerifyingEventArgs e) {}

        protected virtual IEnumerable GetRecords()
        {
            SSMappingMaint fileRedirectGraph = this._Graph as SSMappingMaint;
            string entityType = fileRedirectGraph.MappingSetupFilter.Current?.MappingAcumaticaExportEntity;

            var res = fileRedirectGraph.AcumaticaFields.Select(entityType);
            return GraphHelper.RowCast<SSAcumaticaMappingField>(res)
                .GroupBy(i => i.ViewName)
                .Select(i => i.First())
                .ToList();
        }
    }
}
