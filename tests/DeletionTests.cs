/*
 * Tests that deleting a sales order or shipment first checks the DorriDor API when deletion
 * notices are on. The delete is refused with an error while the account still holds an active
 * order with that number, and goes ahead otherwise. Each deletion test saves the preferences
 * through NotifyingSetup and starts the local API server in a using block, so the server stops
 * before the assertions on stored rows. It then deletes through the host's own entry graphs with
 * DeleteOrder or DeleteShipment. The results are checked in the store and in the log rows read
 * through Logs. One test also checks the amounts that a shipment save takes from its linked
 * orders.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using PX.Data;
using PX.Objects.SO;
using Xunit;

namespace DorriDor.Tests
{
    public class DeletionTests : Company
    {
        /// <summary>
        /// The password goes into both the password and its confirmation so the preferences screen
        /// accepts it. One theory case passes a different value to show that the delete still goes
        /// ahead.
        /// </summary>
        private static void NotifyingSetup(string mode, string password = "pass1")
            => Setup(s =>
            {
                s.ExportEntityType = mode; s.OrderType = "SO"; s.ShipVia = "UPS"; s.Carrier = "UPS"; s.CurrencyRateType = "SPOT";
                s.NotifyOnShipmentDeletion = true; s.ApiKey = "key1"; s.ApiPassword = password; s.ConfirmApiPassword = password;
            });

        /// <summary>
        /// Loads the order by type and number into the order entry graph, deletes it and saves.
        /// When the add-on refuses, the PXException comes out of this method, and the order stays
        /// in the store.
        /// </summary>
        private static void DeleteOrder(string type, string nbr)
        {
            var graph = PXGraph.CreateInstance<SOOrderEntry>();
            graph.Document.Current = PXSelect<SOOrder, Where<SOOrder.orderType, Equal<Required<SOOrder.orderType>>, And<SOOrder.orderNbr, Equal<Required<SOOrder.orderNbr>>>>>.Select(graph, type, nbr);
            graph.Document.Delete(graph.Document.Current);
            graph.Actions.PressSave();
        }

        /// <summary>
        /// Same steps as DeleteOrder, but for a shipment, which is looked up by its number alone.
        /// </summary>
        private static void DeleteShipment(string nbr)
        {
            var graph = PXGraph.CreateInstance<SOShipmentEntry>();
            graph.Document.Current = PXSelect<SOShipment, Where<SOShipment.shipmentNbr, Equal<Required<SOShipment.shipmentNbr>>>>.Select(graph, nbr);
            graph.Document.Delete(graph.Document.Current);
            graph.Actions.PressSave();
        }

        [Fact]
        public void AnOrderThatDorriDorHoldsIsNotDeleted()
        {
            NotifyingSetup("Order");
            using (DorriDorApi(out _))
            {
                // In the example DorriDor data, order 000001 is active, so the delete is refused.
                // The message is matched by its start only.
                var e = Assert.Throws<PXException>(() => DeleteOrder("SO", "000001"));
                Assert.StartsWith("An order with the same number is already active in the DorriDor account.", e.Message);
            }
            // This is checked after the server has stopped. The refused delete left the order in
            // the store and wrote an Error row under the Deletion action.
            Assert.NotNull(Read<SOOrder>(o => o.OrderType == "SO" && o.OrderNbr == "000001"));
            Assert.Contains(Logs(), l => l.ActionName == "Deletion" && l.SalesOrderNbr == "000001" && l.Level == "Error");
        }

        /// <summary>
        /// Every row is a delete that must succeed. asked records whether the "No active shipment"
        /// information row is expected. It is expected for the three SO rows, including order
        /// 000001 with a wrong password, and not for the RM order type, which differs from the
        /// setup's SO.
        /// </summary>
        [Theory]
        [InlineData("SO", "000002", "pass1", true)]
        [InlineData("SO", "000004", "pass1", true)]
        [InlineData("SO", "000001", "wrong", true)]
        [InlineData("RM", "000001", "pass1", false)]
        public void TheDeleteGoesAheadWhenDorriDorHoldsNoActiveOrder(string type, string nbr, string password, bool asked)
        {
            NotifyingSetup("Order", password);
            using (DorriDorApi(out _))
            {
                DeleteOrder(type, nbr);
            }
            Assert.Null(Read<SOOrder>(o => o.OrderType == type && o.OrderNbr == nbr));
            Assert.Equal(asked, Logs().Any(l => l.Description.StartsWith($"Shipment {nbr} deleted by user admin. No active shipment")));
        }

        [Fact]
        public void WithoutCredentialsTheDeleteIsRefused()
        {
            // Saved without the preferences screen's rules, so the notification is on without credentials.
            var graph = PXGraph.CreateInstance<SOOrderEntry>();
            graph.GetExtension<SSSOOrderEntryExt>().SSSettings.Insert(new SSSetup
            {
                ExportEntityType = "Order", OrderType = "SO", ShipVia = "UPS", Carrier = "UPS", CurrencyRateType = "SPOT", NotifyOnShipmentDeletion = true
            });
            graph.Actions.PressSave();

            // No server is started here, and the missing API key and password alone stop the
            // delete. The message is compared exactly.
            var e = Assert.Throws<PXException>(() => DeleteOrder("SO", "000001"));
            Assert.Equal("Dorridor Preferences are not set. You must enter required settings.", e.Message);
        }

        [Fact]
        public void SavingAShipmentSumsTheLinkedOrdersAmounts()
        {
            // Shipment mode, with deletion notices off and no server, so only the shipment save is
            // exercised.
            Setup(s => { s.ExportEntityType = "Shipment"; s.ShipVia = "UPS"; s.Carrier = "UPS"; s.CurrencyRateType = "SPOT"; });
            var graph = PXGraph.CreateInstance<SOShipmentEntry>();
            graph.Document.Current = PXSelect<SOShipment, Where<SOShipment.shipmentNbr, Equal<Required<SOShipment.shipmentNbr>>>>.Select(graph, "SH000011");
            // Updating the shipment without changes makes the save run, and the save fills the
            // extension fields checked below.
            graph.Document.Update(graph.Document.Current);
            graph.Actions.PressSave();

            var saved = Read<SOShipment>(s => s.ShipmentNbr == "SH000011").GetExtension<SSSOShipmentExt>();
            // The customer order numbers of the linked orders are joined with a comma. Freight
            // price, premium freight and tax are summed over those orders.
            Assert.Equal(("PO-77,PO-88", 32m, 2m, 6.2m), (saved.UsrSSSOCustomerOrderNbr, saved.UsrSSFreightPrice.Value, saved.UsrSSPremiumFreightAmount.Value, saved.UsrSSTaxAmount.Value));
        }

        [Fact]
        public void AShipmentIsDeletedOnlyOnceDorriDorCancelledIt()
        {
            NotifyingSetup("Shipment");
            using (DorriDorApi(out string data))
            {
                // SH000011 starts out active in the copied API data, so this first delete is
                // refused and the shipment remains.
                Assert.Throws<PXException>(() => DeleteShipment("SH000011"));
                Assert.NotNull(Read<SOShipment>(s => s.ShipmentNbr == "SH000011"));

                // The server's data file is rewritten so that the order is cancelled. The second
                // delete, still inside the using block, then succeeds against the changed data.
                JObject account = JObject.Parse(File.ReadAllText(data));
                account["orders"].Single(o => (string)o["orderNumber"] == "SH000011")["orderStatus"] = "cancelled";
                File.WriteAllText(data, account.ToString());
                DeleteShipment("SH000011");
            }
            Assert.Null(Read<SOShipment>(s => s.ShipmentNbr == "SH000011"));
            // Exactly two rows exist for the shipment, in this order: the Error row from the
            // refusal, then the Information row from the deletion.
            Assert.Equal(new[] { "Error", "Information" }, Logs().Where(l => l.ShipmentNbr == "SH000011").Select(l => l.Level));
        }
    }
}
