#region

using Customization;
using PX.Data;

#endregion

namespace DorriDor
{
    public class SSCustomizationPlugin : CustomizationPlugin
    {
        /// <summary>
        ///     Invokes the default mappings to be loaded
        /// </summary>
        public override void UpdateDatabase()
        {
            using (new PXScreenIDScope(SSConstants.MappingScreenID))
            {
                var mappingGraph = PXGraph.CreateInstance<SSMappingMaint>();

                mappingGraph.MappingSetupFilter.Current = new SSMappingSetupFilter
                {
                    DorriDorMappingType = SSExportEntitesConstants.Order
                };
                GraphHelper.PressButton(mappingGraph.LoadDorriDorSchema);

                mappingGraph.MappingSetupFilter.Current = new SSMappingSetupFilter
                {
                    DorriDorMappingType = SSDorriDorActionEntityConstants.ShipNotice
                };
                GraphHelper.PressButton(mappingGraph.LoadDorriDorSchema);

                mappingGraph.MappingSetupFilter.Current = new SSMappingSetupFilter
                {
                    AcumaticaExportEntity = SSExportEntitesConstants.Order
                };
                GraphHelper.PressButton(mappingGraph.LoadAcumaticaSchema);

                mappingGraph.MappingSetupFilter.Current = new SSMappingSetupFilter
                {
                    AcumaticaExportEntity = SSExportEntitesConstants.Shipment
                };
                GraphHelper.PressButton(mappingGraph.LoadAcumaticaSchema);

                mappingGraph.Actions.PressSave();

                mappingGraph.MappingSetupFilter.Current = new SSMappingSetupFilter
                {
                    MappingAcumaticaExportEntity = SSExportEntitesConstants.Order
                };
                GraphHelper.PressButton(mappingGraph.LoadMappingSchema);

                mappingGraph.MappingSetupFilter.Current = new SSMappingSetupFilter
                {
                    MappingAcumaticaExportEntity = SSExportEntitesConstants.Shipment
                };
                GraphHelper.PressButton(mappingGraph.LoadMappingSchema);

                mappingGraph.Actions.PressSave();
            }
        }
    }
}
