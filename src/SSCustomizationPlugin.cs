/*
 * Seeds the mapping screen when the customization is applied. It drives one SSMappingMaint graph
 * through its load actions under screen ID SS201000. First it loads field lists for both
 * DorriDor message types and both Acumatica export entities and saves them. Then it loads the
 * order and shipment mappings and saves again.
 */
using PX.Common;
using PX.Data;
using PX.SM;

namespace DorriDor
{
    public class SSCustomizationPlugin : Customization.CustomizationPlugin
    {
        public override void UpdateDatabase()
        {
            using (new PXScreenIDScope("SS201000"))
            {
                var graph = PXGraph.CreateInstance<SSMappingMaint>();
                // Each step replaces Current with a new filter that sets only one field, so every
                // other filter field is left empty for that action.
                graph.MappingSetupFilter.Current = new SSMappingSetupFilter { DorriDorMappingType = "Order" };
                graph.LoadDorriDorSchema.PressButton();

                graph.MappingSetupFilter.Current = new SSMappingSetupFilter { DorriDorMappingType = "ShipNotice" };
                graph.LoadDorriDorSchema.PressButton();

                graph.MappingSetupFilter.Current = new SSMappingSetupFilter { AcumaticaExportEntity = "Order" };
                graph.LoadAcumaticaSchema.PressButton();

                graph.MappingSetupFilter.Current = new SSMappingSetupFilter { AcumaticaExportEntity = "Shipment" };
                graph.LoadAcumaticaSchema.PressButton();

                // This first save writes the results of the four schema loads before the mapping
                // loads run.
                graph.Actions.PressSave();

                graph.MappingSetupFilter.Current = new SSMappingSetupFilter { MappingAcumaticaExportEntity = "Order" };
                graph.LoadMappingSchema.PressButton();

                graph.MappingSetupFilter.Current = new SSMappingSetupFilter { MappingAcumaticaExportEntity = "Shipment" };
                graph.LoadMappingSchema.PressButton();

                graph.Actions.PressSave();
            }
        }
    }
}
