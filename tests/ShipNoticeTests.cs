/*
 * Tests for the ship notice import: each test stores preferences, feeds an XML notice from the
 * notices folder to the ShipNotify action of SSShipNoticeInq, then reads shipments, lines,
 * packages and log rows back through fresh graphs. RefusedConfirmation lets a test make
 * confirmation fail for chosen shipments through a static delegate, which the test class resets
 * before each test. The tests cover order mode, where a notice is expected to create one shipment
 * per warehouse, and shipment mode, where an existing shipment is updated. They also cover
 * rollback when a step fails.
 */
using System;
using System.IO;
using System.Linq;
using PX.Data;
using PX.Objects.SO;
using Xunit;

namespace DorriDor.Tests
{
    /// <summary>Test support: a confirmed shipment is not saved while Refuse says so, as when the host's confirmation fails.</summary>
    public class RefusedConfirmation : PXGraphExtension<SOShipmentEntry>
    {
        /// <summary>
        /// Shared by every graph in the process; null means no shipment is refused.
        /// </summary>
        public static Func<SOShipment, bool> Refuse;

        public static bool IsActive() => true;

        protected virtual void _(Events.RowPersisting<SOShipment> e)
        {
            // Only rows being saved as Confirmed are checked; comparing with true treats an unset
            // delegate as no refusal.
            if (e.Row.Status == SOShipmentStatus.Confirmed && Refuse?.Invoke(e.Row) == true)
                throw new PXException("The shipment cannot be confirmed.");
        }
    }

    public class ShipNoticeTests : Company
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so the static hook set by one test does not
        /// carry into the next.
        /// </summary>
        public ShipNoticeTests() => RefusedConfirmation.Refuse = null;

        /// <summary>
        /// Notices are read from the notices folder beside the test binaries, so "so-000003" loads
        /// notices/so-000003.xml.
        /// </summary>
        private static string Notice(string name) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "notices", name + ".xml"));

        private static void ShipNotify(string notice)
        {
            var graph = PXGraph.CreateInstance<SSShipNoticeInq>();
            graph.Filter.Current.ShipNotice = notice;
            graph.ShipNotify.Press();
        }

        /// <summary>
        /// Finds the order's shipments through the SOOrderShipment links, leaving out SH000010,
        /// then loads the shipment rows with those numbers.
        /// </summary>
        private static SOShipment[] ShipmentsOf(string orderNbr)
        {
            var graph = PXGraph.CreateInstance<SOShipmentEntry>();
            var numbers = PXSelectReadonly<SOOrderShipment>.Select(graph).RowCast<SOOrderShipment>()
                .Where(l => l.OrderNbr == orderNbr && l.ShipmentNbr != "SH000010").Select(l => l.ShipmentNbr).ToList();
            return PXSelectReadonly<SOShipment>.Select(graph).RowCast<SOShipment>().Where(s => numbers.Contains(s.ShipmentNbr)).ToArray();
        }

        /// <summary>
        /// Loads every row of T and keeps those whose number, picked out by the given selector,
        /// equals shipmentNbr.
        /// </summary>
        private static T[] RowsOf<T>(string shipmentNbr, Func<T, string> number) where T : class, IBqlTable, new()
            => PXSelectReadonly<T>.Select(PXGraph.CreateInstance<SOShipmentEntry>()).RowCast<T>().Where(r => number(r) == shipmentNbr).ToArray();

        [Fact]
        public void ANoticeCreatesAndConfirmsAShipmentPerWarehouse()
        {
            Setup(s => { s.ExportEntityType = "Order"; s.OrderType = "SO"; s.CurrencyRateType = "SPOT"; });

            ShipNotify(Notice("so-000003"));

            // Sorting by SiteID puts the first warehouse's shipment at index 0.
            var shipments = ShipmentsOf("000003").OrderBy(s => s.SiteID).ToArray();
            Assert.Equal(2, shipments.Length);
            Assert.All(shipments, s => Assert.Equal("F", s.Status));
            var wh1 = RowsOf<SOShipLine>(shipments[0].ShipmentNbr, l => l.ShipmentNbr);
            // The first warehouse ships item 1 only, with quantity 2.
            Assert.Equal((1, 2m), (wh1.Single().InventoryID.Value, wh1.Single().ShippedQty.Value));
            Assert.Equal(3, RowsOf<SOShipLine>(shipments[1].ShipmentNbr, l => l.ShipmentNbr).Single().InventoryID);
            Assert.All(shipments, s => Assert.Equal("1Z999AA10123456784", RowsOf<SOPackageDetailEx>(s.ShipmentNbr, p => p.ShipmentNbr).Single().TrackNumber));
            Assert.Equal("UPS Ground Saver Residential D", shipments[0].GetExtension<SSSOShipmentExt>().UsrSSService);
            // One success log is expected for each warehouse shipment.
            Assert.Equal(2, Logs().Count(l => l.Description == "Shipment Updated and confirmed successfully." && l.SalesOrderNbr == "SO-000003"));
        }

        [Fact]
        public void ANoticeForAMissingOrderIsLoggedAndChangesNothing()
        {
            Setup(s => { s.ExportEntityType = "Order"; s.OrderType = "SO"; s.CurrencyRateType = "SPOT"; });
            int shipments = PXSelectReadonly<SOShipment>.Select(PXGraph.CreateInstance<SOShipmentEntry>()).Count;

            ShipNotify(Notice("so-999999"));

            // The shipment count taken before the notice must not change.
            Assert.Equal(shipments, PXSelectReadonly<SOShipment>.Select(PXGraph.CreateInstance<SOShipmentEntry>()).Count);
            SSLog log = Assert.Single(Logs());
            Assert.Equal("Error", log.Level);
            Assert.EndsWith("unable to process since order Order SO-999999 is not available in Acumatica", log.Description);
        }

        [Fact]
        public void AFailureInsideTheTransactionRollsEverythingBack()
        {
            Setup(s => { s.ExportEntityType = "Order"; s.OrderType = "SO"; s.CurrencyRateType = "SPOT"; s.EnableSupportPartialShipment = true; });
            // An item without a SKU fails while the first shipment is updated, after the order
            // and the shipment were saved.
            string notice = Notice("so-000003").Replace("<SKU><![CDATA[C]]></SKU>", "");

            Assert.ThrowsAny<Exception>(() => ShipNotify(notice));

            // No shipment may remain and the order's ShipComplete must still be C, while the error
            // log row is still expected after the rollback.
            Assert.Empty(ShipmentsOf("000003"));
            Assert.Equal("C", Read<SOOrder>(o => o.OrderNbr == "000003").ShipComplete);
            Assert.Contains(Logs(), l => l.Level == "Error" && l.ActionName == "ShipNotify");
        }

        [Fact]
        public void AFailureAtTheSecondWarehouseRollsBackTheFirstToo()
        {
            Setup(s => { s.ExportEntityType = "Order"; s.OrderType = "SO"; s.CurrencyRateType = "SPOT"; });
            // Only the second warehouse's shipment is refused, so the first one, processed
            // earlier, must be rolled back along with it.
            RefusedConfirmation.Refuse = s => s.SiteID == 2;

            Assert.ThrowsAny<Exception>(() => ShipNotify(Notice("so-000003")));

            Assert.Empty(ShipmentsOf("000003"));
        }

        [Fact]
        public void ANoticeIsReadMonthFirstWhateverTheCulture()
        {
            Setup(s => { s.ExportEntityType = "Shipment"; s.ShipVia = "UPS"; s.Carrier = "UPS"; s.CurrencyRateType = "SPOT"; });

            // en-GB reads dates day-first, so reading the notice with the current culture would
            // swap day and month; the expected values show the notice is parsed month-first.
            InCulture("en-GB", () => ShipNotify(Notice("sh000010")));

            var shipment = Read<SOShipment>(s => s.ShipmentNbr == "SH000010").GetExtension<SSSOShipmentExt>();
            Assert.Equal((new DateTime(2026, 12, 18, 9, 30, 0), new DateTime(2026, 12, 18, 10, 0, 0)), (shipment.UsrSSLabelCreateDate.Value, shipment.UsrSSShipDate.Value));
        }

        [Fact]
        public void AConfirmationRetriedAfterAFailureKeepsTheNotice()
        {
            Setup(s => { s.ExportEntityType = "Shipment"; s.ShipVia = "UPS"; s.Carrier = "UPS"; s.CurrencyRateType = "SPOT"; });
            int refusals = 1;
            // Post-decrement makes only the first confirmation fail: 1 > 0 refuses and leaves 0,
            // then 0 > 0 lets the next attempt through.
            RefusedConfirmation.Refuse = s => refusals-- > 0;

            ShipNotify(Notice("sh000010"));

            SOShipment shipment = Read<SOShipment>(s => s.ShipmentNbr == "SH000010");
            // The retried confirmation still carries the notice's tracking number.
            Assert.Equal(("F", "1Z999AA10123456784"), (shipment.Status, shipment.GetExtension<SSSOShipmentExt>().UsrSSTrackingNumber));
            Assert.Contains(Logs(), l => l.Level == "Error" && l.Description == "The shipment cannot be confirmed.");
        }

        [Fact]
        public void ANoticeForAnOpenShipmentPacksItsItemsAndConfirmsIt()
        {
            Setup(s => { s.ExportEntityType = "Shipment"; s.ShipVia = "UPS"; s.Carrier = "UPS"; s.CurrencyRateType = "SPOT"; s.UpdateContentOfShipmentPackage = true; });

            ShipNotify(Notice("sh000010"));

            Assert.Equal("F", Read<SOShipment>(s => s.ShipmentNbr == "SH000010").Status);
            SOPackageDetailEx package = RowsOf<SOPackageDetailEx>("SH000010", p => p.ShipmentNbr).Single();
            Assert.Equal(("1Z999AA10123456784", "Other"), (package.TrackNumber, package.ContentType));
            var splits = RowsOf<SOShipLineSplitPackage>("SH000010", p => p.ShipmentNbr).OrderBy(p => p.ShipmentSplitLineNbr).ToArray();
            // Two split lines are packed into the one package, with quantities 3 and 2.
            Assert.Equal(new[] { (1, 3m), (2, 2m) }, splits.Select(p => (p.ShipmentSplitLineNbr.Value, p.PackedQty.Value)));
        }

        [Fact]
        public void ANoticeForAConfirmedShipmentChangesNothing()
        {
            Setup(s => { s.ExportEntityType = "Shipment"; s.ShipVia = "UPS"; s.Carrier = "UPS"; s.CurrencyRateType = "SPOT"; });
            DateTime? modified = Read<SOShipment>(s => s.ShipmentNbr == "SH000004").LastModifiedDateTime;

            ShipNotify(Notice("sh000004"));

            // An unchanged LastModifiedDateTime and an empty log show the notice left the
            // confirmed shipment untouched.
            Assert.Equal(modified, Read<SOShipment>(s => s.ShipmentNbr == "SH000004").LastModifiedDateTime);
            Assert.Empty(Logs());
        }
    }
}
