using System;
using System.IO;
using System.Linq;
using PX.Data;
using PX.Objects.SO;
using Xunit;

namespace DorriDor.Tests
{
    public class ShipNoticeTests : Company
    {
        private static string Notice(string name) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "notices", name + ".xml"));

        private static void ShipNotify(string notice)
        {
            var graph = PXGraph.CreateInstance<SSShipNoticeInq>();
            graph.Filter.Current.ShipNotice = notice;
            graph.ShipNotify.Press();
        }

        private static SOShipment[] ShipmentsOf(string orderNbr)
        {
            var graph = PXGraph.CreateInstance<SOShipmentEntry>();
            var numbers = PXSelectReadonly<SOOrderShipment>.Select(graph).RowCast<SOOrderShipment>()
                .Where(l => l.OrderNbr == orderNbr && l.ShipmentNbr != "SH000010").Select(l => l.ShipmentNbr).ToList();
            return PXSelectReadonly<SOShipment>.Select(graph).RowCast<SOShipment>().Where(s => numbers.Contains(s.ShipmentNbr)).ToArray();
        }

        private static T[] RowsOf<T>(string shipmentNbr, Func<T, string> number) where T : class, IBqlTable, new()
            => PXSelectReadonly<T>.Select(PXGraph.CreateInstance<SOShipmentEntry>()).RowCast<T>().Where(r => number(r) == shipmentNbr).ToArray();

        [Fact]
        public void ANoticeCreatesAndConfirmsAShipmentPerWarehouse()
        {
            Setup(s => { s.ExportEntityType = "Order"; s.OrderType = "SO"; s.CurrencyRateType = "SPOT"; });

            ShipNotify(Notice("so-000003"));

            var shipments = ShipmentsOf("000003").OrderBy(s => s.SiteID).ToArray();
            Assert.Equal(2, shipments.Length);
            Assert.All(shipments, s => Assert.Equal("F", s.Status));
            var wh1 = RowsOf<SOShipLine>(shipments[0].ShipmentNbr, l => l.ShipmentNbr);
            Assert.Equal((1, 2m), (wh1.Single().InventoryID.Value, wh1.Single().ShippedQty.Value));
            Assert.Equal(3, RowsOf<SOShipLine>(shipments[1].ShipmentNbr, l => l.ShipmentNbr).Single().InventoryID);
            Assert.All(shipments, s => Assert.Equal("1Z999AA10123456784", RowsOf<SOPackageDetailEx>(s.ShipmentNbr, p => p.ShipmentNbr).Single().TrackNumber));
            Assert.Equal("UPS Ground Saver Residential D", shipments[0].GetExtension<SSSOShipmentExt>().UsrSSService);
            Assert.Equal(2, Logs().Count(l => l.Description == "Shipment Updated and confirmed successfully." && l.SalesOrderNbr == "SO-000003"));
        }

        [Fact]
        public void ANoticeForAMissingOrderIsLoggedAndChangesNothing()
        {
            Setup(s => { s.ExportEntityType = "Order"; s.OrderType = "SO"; s.CurrencyRateType = "SPOT"; });
            int shipments = PXSelectReadonly<SOShipment>.Select(PXGraph.CreateInstance<SOShipmentEntry>()).Count;

            ShipNotify(Notice("so-999999"));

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

            Assert.Empty(ShipmentsOf("000003"));
            Assert.Equal("C", Read<SOOrder>(o => o.OrderNbr == "000003").ShipComplete);
            Assert.Contains(Logs(), l => l.Level == "Error" && l.ActionName == "ShipNotify");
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
            Assert.Equal(new[] { (1, 3m), (2, 2m) }, splits.Select(p => (p.ShipmentSplitLineNbr.Value, p.PackedQty.Value)));
        }

        [Fact]
        public void ANoticeForAConfirmedShipmentChangesNothing()
        {
            Setup(s => { s.ExportEntityType = "Shipment"; s.ShipVia = "UPS"; s.Carrier = "UPS"; s.CurrencyRateType = "SPOT"; });
            DateTime? modified = Read<SOShipment>(s => s.ShipmentNbr == "SH000004").LastModifiedDateTime;

            ShipNotify(Notice("sh000004"));

            Assert.Equal(modified, Read<SOShipment>(s => s.ShipmentNbr == "SH000004").LastModifiedDateTime);
            Assert.Empty(Logs());
        }
    }
}
