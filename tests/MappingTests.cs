/*
 * Tests the field mapping between DorriDor's XML schemas and the host's fields, kept by
 * SSMappingMaint. Loading a schema for a mapping type fills DorriDorFields with one row per XPath,
 * each with a code the seeded mapping lines refer to. Publishing seeds the host field lists and
 * the mapping lines for Order and Shipment, and publishing again adds no rows. The mapping grid's
 * handlers decide which columns are editable and what a rule change clears. Each test sets
 * MappingSetupFilter.Current before reading views, because the views are chosen by that filter.
 */
using System.Linq;
using PX.Data;
using Xunit;

namespace DorriDor.Tests
{
    public class MappingTests : Company
    {
        [Fact]
        public void LoadingTheDorriDorFieldsGivesTheCodesTheMappingIsSeededWith()
        {
            var graph = PXGraph.CreateInstance<SSMappingMaint>();
            graph.MappingSetupFilter.Current = new SSMappingSetupFilter { DorriDorMappingType = "Order" };
            // Only the DorriDor mapping type is needed to load a schema, and no publish runs
            // first.
            graph.LoadDorriDorSchema.PressButton();

            var fields = graph.DorriDorFields.Select().RowCast<SSDorriDorMappingField>().ToList();
            Assert.Equal("7442E29D7D53E549B78D93C46B8CDCFC", fields.Single(f => f.XPath == "Orders").FieldCD);
            SSDorriDorMappingField orderId = fields.Single(f => f.XPath == "Orders/Order/OrderID");
            // MD5 of the XPath alone, as the seeded line 3 (OrderID) names it.
            Assert.Equal("4AC987672FB7CEE5E31C7B4C9E51D083", orderId.FieldCD);
            // The loaded code must equal the one held by the seeded OrderID mapping line, with
            // LineNbr 3, or that line would name no DorriDor field.
            Assert.Equal(new SSMappingHelper().GetFields("Order").Single(m => m.LineNbr == 3).SFieldCD, orderId.FieldCD);
            Assert.Equal("Order", orderId.ActionType);
        }

        [Fact]
        public void OnlyTheShipNoticesNestingElementsAreContainers()
        {
            var graph = PXGraph.CreateInstance<SSMappingMaint>();
            graph.MappingSetupFilter.Current = new SSMappingSetupFilter { DorriDorMappingType = "ShipNotice" };
            graph.LoadDorriDorSchema.PressButton();

            var containers = graph.DorriDorFields.Select().RowCast<SSDorriDorMappingField>().Where(f => f.IsContainer == true).Select(f => f.XPath);
            // Ordinal sorting keeps the comparison independent of culture. Exactly these four
            // elements are containers in the ShipNotice schema.
            Assert.Equal(new[] { "ShipNotice", "ShipNotice/Items", "ShipNotice/Items/Item", "ShipNotice/Recipient" }, containers.OrderBy(x => x, System.StringComparer.Ordinal));
        }

        [Fact]
        public void PublishingSeedsFiftyFiveFullyJoinedLinesPerEntity()
        {
            Publish();

            var graph = PXGraph.CreateInstance<SSMappingMaint>();
            foreach (string entity in new[] { "Order", "Shipment" })
            {
                // Both entity fields of the filter are set alike, so the host field list and the
                // mapping lines belong to the same entity.
                graph.MappingSetupFilter.Current = new SSMappingSetupFilter { AcumaticaExportEntity = entity, MappingAcumaticaExportEntity = entity };
                var codes = graph.AcumaticaFields.Select().RowCast<SSAcumaticaMappingField>().Select(f => f.FieldCD).ToHashSet();
                var lines = graph.OrdersMapping.Select().RowCast<SSMapping>().ToList();
                Assert.Equal(55, lines.Count);
                // A line may have no host field. When it names one, the field must be in the
                // entity's own field list, and the message names the entity and LineNbr.
                Assert.All(lines, l => Assert.True(l.AFieldCD == null || codes.Contains(l.AFieldCD), $"{entity} line {l.LineNbr}"));
            }
            graph.MappingSetupFilter.Current = new SSMappingSetupFilter { DorriDorMappingType = "ShipNotice" };
            Assert.Equal(29, graph.DorriDorFields.Select().Count);
        }

        [Fact]
        public void PublishingTwiceAddsNothing()
        {
            Publish();
            int Rows<T>() where T : class, IBqlTable, new() => PXSelectReadonly<T>.Select(PXGraph.CreateInstance<SSMappingMaint>()).Count;
            // The three table counts are taken as one tuple, so a single comparison covers them
            // all after the second publish.
            var before = (Rows<SSDorriDorMappingField>(), Rows<SSAcumaticaMappingField>(), Rows<SSMapping>());

            Publish();

            Assert.Equal(before, (Rows<SSDorriDorMappingField>(), Rows<SSAcumaticaMappingField>(), Rows<SSMapping>()));
            Assert.Equal(84, before.Item1);
            // 110 mapping lines are the 55 seeded for each of the two entities.
            Assert.Equal(110, before.Item3);
        }

        [Fact]
        public void ChangingTheRuleClearsTheViewAndTheField()
        {
            Publish();
            var graph = PXGraph.CreateInstance<SSMappingMaint>();
            graph.MappingSetupFilter.Current = new SSMappingSetupFilter { MappingAcumaticaExportEntity = "Order", AcumaticaExportEntity = "Order" };
            SSMapping line = graph.MappingDtls.Select("Order").RowCast<SSMapping>().Single(m => m.LineNbr == 3);
            Assert.NotNull(line.AFieldCD);

            // The rule goes through SetValueExt so its handlers run. They clear the view and
            // field, and the cleared values are saved.
            graph.OrdersMapping.Cache.SetValueExt<SSMapping.mappingRule>(line, "NA");
            graph.OrdersMapping.Update(line);
            graph.Actions.PressSave();

            SSMapping saved = Read<SSMapping>(m => m.EntityType == "Order" && m.LineNbr == 3);
            Assert.Equal("NA", saved.MappingRule);
            Assert.Null(saved.AViewName);
            Assert.Null(saved.AFieldCD);
        }

        [Fact]
        public void TheViewChoicesAreOnePerViewOfTheEntity()
        {
            Publish();
            var graph = PXGraph.CreateInstance<SSMappingMaint>();
            graph.MappingSetupFilter.Current = new SSMappingSetupFilter { MappingAcumaticaExportEntity = "Shipment" };

            // The selector's records for AViewName are listed directly for the graph, and there is
            // one row per view of the Shipment entity.
            var choices = PXCustomSelectorAttribute.ListRecords(graph, typeof(SSMapping), nameof(SSMapping.AViewName)).Cast<SSAcumaticaMappingField>().ToList();

            Assert.Equal(new[] { "Customer", "Document Details", "Shipment", "Shipping Address", "Shipping Contact", "Stock Item", "Warehouse" },
                choices.Select(c => c.ViewDisplayName).OrderBy(v => v));
        }

        [Fact]
        public void AStaticLineIsLockedUntilEditedWhileCustomFieldsStayEditable()
        {
            Publish();
            var graph = PXGraph.CreateInstance<SSMappingMaint>();
            graph.MappingSetupFilter.Current = new SSMappingSetupFilter { MappingAcumaticaExportEntity = "Order" };
            PXCache cache = graph.OrdersMapping.Cache;
            var lines = graph.OrdersMapping.Select().RowCast<SSMapping>().ToList();

            // Current is set first so the line is the selected row when its enabled state is read.
            graph.OrdersMapping.Current = lines.Single(m => m.LineNbr == 3);
            SSMapping staticLine = graph.OrdersMapping.Current;
            Assert.False(PXUIFieldAttribute.GetEnabled(cache, staticLine, nameof(SSMapping.MappingRule)));
            Assert.False(PXUIFieldAttribute.GetEnabled(cache, staticLine, nameof(SSMapping.LineNbr)));

            // A line chosen by its DorriDor field code. Its host field column stays enabled,
            // unlike the locked columns of the seeded line.
            graph.OrdersMapping.Current = lines.Single(m => m.SFieldCD == "15840490FF7FC314F8B3B92172F12EAD");
            SSMapping customField = graph.OrdersMapping.Current;
            Assert.True(PXUIFieldAttribute.GetEnabled(cache, customField, nameof(SSMapping.AFieldCD)));
        }
    }
}
