/*
 * Tests the order and shipment export that DorriDor pulls from the host. Export sets a date window
 * and a page on the inquiry's filter, then reads the single XML holder row, validates it against
 * the schema and parses it. OrderSetup publishes the customization so the mapping is seeded, then
 * saves Order-mode preferences. Individual tests add preference values, mapping edits or data
 * changes on top. The tests then check which order ids come back and which values the XML carries,
 * all within the example company's December 2026 dates.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using PX.Data;
using PX.Objects.SO;
using Xunit;

namespace DorriDor.Tests
{
    public class ExportTests : Company
    {
        /// <summary>DorriDor's export call as the host answers it: the filter set, the XmlHolders view read.</summary>
        private static XDocument Export(string start, string end, int page = 1)
        {
            var graph = PXGraph.CreateInstance<SSOrderResponseAssemblyInq>();
            graph.Filter.Current.StartDate = DateTime.Parse(start);
            graph.Filter.Current.EndDate = DateTime.Parse(end);
            graph.Filter.Current.Page = page;
            // Reading the XmlHolders view is what builds the document. With no row the XML is
            // null, and the method returns null instead of parsing.
            string xml = graph.XmlHolders.Select().RowCast<SSXmlHolder>().SingleOrDefault()?.Xml;
            if (xml != null)
            {
                // Every document is validated against the XSD before any assertion, so a schema
                // violation fails the test here.
                SSXsdValidator.Validate(xml);
            }
            return xml == null ? null : XDocument.Parse(xml);
        }

        /// <summary>
        /// A null document gives an empty array, so callers can compare and count without a null
        /// check.
        /// </summary>
        private static string[] OrderIds(XDocument document)
            => document?.Root.Elements("Order").Select(o => (string)o.Element("OrderID")).ToArray() ?? new string[0];

        private static void OrderSetup(Action<SSSetup> more = null)
        {
            // Publishing seeds the mapping lines and field lists that the export reads.
            Publish();
            Setup(s => { s.ExportEntityType = "Order"; s.OrderType = "SO"; s.CurrencyRateType = "SPOT"; s.WeightUnit = "Pounds"; more?.Invoke(s); });
        }

        [Fact]
        public void OpenOrdersAreExportedWithTheirMappedValues()
        {
            // With ConvertWeight on and WeightUnit set to Pounds, item weights are expected in
            // pounds.
            OrderSetup(s => s.ConvertWeight = true);
            // The customer notes line mapped to the order's note, as on the mapping screen.
            var mapping = PXGraph.CreateInstance<SSMappingMaint>();
            mapping.MappingSetupFilter.Current = new SSMappingSetupFilter { MappingAcumaticaExportEntity = "Order", AcumaticaExportEntity = "Order" };
            // The rule is set before the view and field, all through SetValueExt so the field
            // handlers run. A rule change clears the view and field, so setting it last would wipe
            // them.
            SSMapping notes = mapping.MappingDtls.Select("Order").RowCast<SSMapping>().Single(m => m.LineNbr == 13);
            mapping.OrdersMapping.Cache.SetValueExt<SSMapping.mappingRule>(notes, "Mapping");
            mapping.OrdersMapping.Cache.SetValueExt<SSMapping.aViewName>(notes, "Order");
            // The host field code is looked up by view name and field name instead of being
            // written as a literal.
            mapping.OrdersMapping.Cache.SetValueExt<SSMapping.aFieldCD>(notes, mapping.AcumaticaFields.Select().RowCast<SSAcumaticaMappingField>().Single(f => f.ViewDisplayName == "Order" && f.FieldName == "NoteID").FieldCD);
            mapping.OrdersMapping.Update(notes);
            mapping.Actions.PressSave();

            XDocument document = Export("2026-12-01", "2026-12-10");

            // Order ids are the order type and number joined by a hyphen. They are sorted because
            // the order in the document is not asserted.
            Assert.Equal(new[] { "SO-000001", "SO-000002", "SO-000003" }, OrderIds(document).OrderBy(o => o));
            XElement order = document.Root.Elements("Order").Single(o => (string)o.Element("OrderID") == "SO-000001");
            Assert.Equal("SO-000001", (string)order.Element("OrderNumber"));
            Assert.Equal("Open", (string)order.Element("OrderStatus"));
            Assert.Equal(6m, (decimal)order.Element("ShippingAmount"));
            Assert.Equal("Leave at the back door", (string)order.Element("CustomerNotes"));
            Assert.Equal("C000001", (string)order.Element("Customer").Element("CustomerCode"));
            Assert.Equal("Springfield", (string)order.Element("Customer").Element("ShipTo").Element("City"));
            XElement item = order.Element("Items").Element("Item");
            Assert.Equal(("A", "Widget A", 2, 20m), ((string)item.Element("SKU"), (string)item.Element("Name"), (int)item.Element("Quantity"), (decimal)item.Element("UnitPrice")));
            // The weight is expected already converted to pounds, with four decimals.
            Assert.Equal((3.3069m, "Pounds"), ((decimal)item.Element("Weight"), (string)item.Element("WeightUnits")));
            var locations = document.Root.Elements("Order").Single(o => (string)o.Element("OrderID") == "SO-000003")
                .Element("Items").Elements("Item").Select(i => (string)i.Element("Location"));
            // Each line of SO-000003 carries its own warehouse in line order, so an order spread
            // over two warehouses names both.
            Assert.Equal(new[] { "Main warehouse", "Main warehouse", "East warehouse" }, locations);
        }

        [Fact]
        public void DatesAreSentMonthFirstWhateverTheCulture()
        {
            OrderSetup();

            XElement order = null;
            // German culture writes dates day first with dots. Because the expected values stay
            // month first, the thread culture does not affect the export.
            InCulture("de-DE", () => order = Export("2026-12-01", "2026-12-10").Root.Elements("Order").Single(o => (string)o.Element("OrderID") == "SO-000001"));

            // OrderDate has a midnight time and LastModified keeps its hour. Both use month, day,
            // year and a 24-hour time.
            Assert.Equal(("12/02/2026 00:00", "12/02/2026 09:00"), ((string)order.Element("OrderDate"), (string)order.Element("LastModified")));
        }

        [Fact]
        public void AConversionBuiltFromAPlainGraphAssemblesTheOrder()
        {
            OrderSetup();
            // The conversion is built on a plain data graph instead of the inquiry, and it must
            // still find the setup and its views through that graph.
            var conversion = new SSOrderOrderConversion((PXGraph)PXGraph.CreateInstance<SSOrderConversionDataMaint>());

            // The order row is handed over directly in Entities, so no date window takes part.
            var orders = conversion.AssembleOrderList(new SSOrderResponseAssembleRequest { Entities = new[] { Read<SOOrder>(o => o.OrderType == "SO" && o.OrderNbr == "000001") } });

            Assert.Equal("SO-000001", orders.Single().OrderID.Text);
        }

        [Fact]
        public void OrdersAreExportedInPagesOfTheSetupsSize()
        {
            OrderSetup(s => s.ExportPageSize = 2);

            XDocument first = Export("2026-12-01", "2026-12-10", 1);
            XDocument second = Export("2026-12-01", "2026-12-10", 2);

            // Three orders at a page size of 2 give a pages attribute of 2. Page one holds two
            // orders, page two holds the remaining one, and no order is on both pages.
            Assert.Equal(("2", 2, 1), ((string)first.Root.Attribute("pages"), OrderIds(first).Length, OrderIds(second).Length));
            Assert.Empty(OrderIds(first).Intersect(OrderIds(second)));
            // A page past the last one gets every order.
            Assert.Equal(3, OrderIds(Export("2026-12-01", "2026-12-10", 3)).Length);
        }

        /// <summary>
        /// The window is the single day 2026-12-03. Without adjustments only SO-000002 falls in it.
        /// A ship-date adjustment of 2 adds SO-000001, and one future export day adds SO-000003.
        /// </summary>
        [Theory]
        [InlineData(0, 0, "SO-000002")]
        [InlineData(2, 0, "SO-000001,SO-000002")]
        [InlineData(0, 1, "SO-000002,SO-000003")]
        public void TheDateWindowMovesWithTheAdjustments(int shipDateAdjust, int futureExportDays, string expected)
        {
            OrderSetup(s => { s.ShipDateAdjust = shipDateAdjust; s.FutureExportDays = futureExportDays; });

            Assert.Equal(expected.Split(','), OrderIds(Export("2026-12-03", "2026-12-03")).OrderBy(o => o));
        }

        [Theory]
        [InlineData("ShipTo - City")]
        [InlineData("Customer - CustomerCode")]
        public void AnOrderWithoutARequiredValueIsLeftOutAndLogged(string missing)
        {
            OrderSetup();
            // Customer 2's address or account code emptied; of the orders in range only SO-000002 is theirs.
            var graph = PXGraph.CreateInstance<SSOrderConversionDataMaint>();
            if (missing == "ShipTo - City")
            {
                SOAddress address = PXSelect<SOAddress, Where<SOAddress.addressID, Equal<Required<SOAddress.addressID>>>>.Select(graph, 2);
                address.City = null;
                graph.ShippingAddress.Update(address);
            }
            else
            {
                PX.Objects.CR.BAccount customer = PXSelect<PX.Objects.CR.BAccount, Where<PX.Objects.CR.BAccount.bAccountID, Equal<Required<PX.Objects.CR.BAccount.bAccountID>>>>.Select(graph, 2);
                customer.AcctCD = null;
                graph.BAccount.Update(customer);
            }
            // Persist writes the emptied value to the store, where the export reads it.
            graph.Persist();

            // The export itself still succeeds with the other two orders. The log row names the
            // missing value as view and field and gives the order number without its type prefix.
            Assert.Equal(new[] { "SO-000001", "SO-000003" }, OrderIds(Export("2026-12-01", "2026-12-10")).OrderBy(o => o));
            Assert.Contains(Logs(), l => l.Level == "Error" && l.Description == $"Order Skipped: {missing} may not be empty" && l.SalesOrderNbr == "000002");
        }

        [Fact]
        public void WithoutDatesOrSetupThereIsNoDocument()
        {
            // With no preferences saved, reading the view throws. After setup, a fresh inquiry
            // whose filter has no dates yields no holder row.
            Assert.Equal("Dorridor configuration is missing. Please review", Assert.ThrowsAny<PXException>(() => Export("2026-12-01", "2026-12-10")).Message);
            OrderSetup();
            var graph = PXGraph.CreateInstance<SSOrderResponseAssemblyInq>();
            Assert.Empty(graph.XmlHolders.Select().RowCast<SSXmlHolder>());
        }

        [Fact]
        public void OpenShipmentsOfTheListedCarriersAreExportedWithTheFreightRule()
        {
            Publish();
            // In Shipment mode, ShipVia lists two carriers separated by a comma, and shipments
            // with either carrier qualify.
            Setup(s => { s.ExportEntityType = "Shipment"; s.ShipVia = "UPS,FEDEX"; s.Carrier = "UPS"; s.CurrencyRateType = "SPOT"; s.WeightUnit = "Pounds"; });

            XDocument document = Export("2026-12-01", "2026-12-10");

            // Shipments are exported under their shipment number as OrderID, with no type prefix.
            Assert.Equal(new[] { "SH000001", "SH000002" }, OrderIds(document).OrderBy(o => o));
            XElement Order(string nbr) => document.Root.Elements("Order").Single(o => (string)o.Element("OrderID") == nbr);
            // Freight from the order ("O"): the shipment's freight price plus premium; else its own freight plus premium.
            Assert.Equal((17m, 11m), ((decimal)Order("SH000002").Element("ShippingAmount"), (decimal)Order("SH000001").Element("ShippingAmount")));
            Assert.Equal((3.2m, 40m), ((decimal)Order("SH000001").Element("TaxAmount"), (decimal)Order("SH000001").Element("OrderTotal")));
            // RequestedWarehouse carries the warehouse description text.
            Assert.Equal("Main warehouse", (string)Order("SH000001").Element("RequestedWarehouse"));
            Assert.Equal("Springfield", (string)Order("SH000001").Element("Customer").Element("ShipTo").Element("City"));
            XElement item = Order("SH000001").Element("Items").Element("Item");
            Assert.Equal(("A", 2, 20m), ((string)item.Element("SKU"), (int)item.Element("Quantity"), (decimal)item.Element("UnitPrice")));
        }
    }
}
