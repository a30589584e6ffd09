/*
 * Tests the v2 delivery-date update. SSOrderHelper.UpdateDeliveryDates sends an order's ship date
 * to a shipment in the local DorriDor API data. It returns false with an error text for an unknown
 * shipment, and it leaves the shipment's carrier, service and weight as they were.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using PX.Objects.SO;
using Xunit;

namespace DorriDor.Tests
{
    public class DeliveryDateTests : Company
    {
        [Fact]
        public void DeliveryDatesAreSentAndEveryOtherFieldKept()
        {
            Setup(s => { s.ExportEntityType = "Order"; s.OrderType = "SO"; s.CurrencyRateType = "SPOT"; s.EnableDorriDorV2 = true; });
            Setup(s => s.DorriDorV2ApiKey = "v2key");
            SOOrder order = Read<SOOrder>(o => o.OrderType == "SO" && o.OrderNbr == "000001");
            // The ship date is changed only on the row in memory. The helper is given this row, so
            // the new date is sent without a save.
            order.ShipDate = DateTime.UtcNow.Date.AddDays(30);
            using (DorriDorApi(out string data))
            {
                var helper = new SSOrderHelper();
                Assert.True(helper.UpdateDeliveryDates(Read<SSSetup>(s => true), "SO-000001", order, LogTests.Logger(), LogTests.Properties(1), out string error), error);
                Assert.False(helper.UpdateDeliveryDates(Read<SSSetup>(s => true), "NOPE", order, LogTests.Logger(), LogTests.Properties(2), out error));
                Assert.Equal("The shipment NOPE was not found in DorriDor.", error);

                JObject shipment = (JObject)JObject.Parse(File.ReadAllText(data))["shipments"][0];
                // The stored value is converted to UTC and cut to its date, which matches the UTC
                // date set above.
                Assert.Equal(order.ShipDate, DateTime.Parse((string)shipment["ship_by_date"]).ToUniversalTime().Date);
                Assert.Equal(("ups", "ups_ground", 3), ((string)shipment["carrier_code"], (string)shipment["service_code"], (int)shipment["weight"]["value"]));
            }
            // Only the rows of request 1, the successful call, are counted, and there are three
            // Information rows among them.
            Assert.Equal(3, Logs().Count(l => l.RequestId == 1 && l.Level == "Information"));
        }
    }
}
