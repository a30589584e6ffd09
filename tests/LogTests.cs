using System;
using System.IO;
using System.Linq;
using Autofac;
using Newtonsoft.Json.Linq;
using PX.Data;
using PX.Objects.SO;
using Xunit;

namespace DorriDor.Tests
{
    public class LogTests : Company
    {
        private static Serilog.Core.Logger Logger()
        {
            using (var scope = SSDIContainer.Scope)
            {
                return scope.Resolve<ISSSimpleLogger>().Logger;
            }
        }

        private static SSLoggerProperties Properties(int requestId) => new SSLoggerProperties
        {
            RequestId = requestId, EntityType = "Order", ActionName = "Export", SalesOrderNbr = "SO-000001", ShipmentNbr = "", ShipNotifyData = "<Orders/>"
        };

        [Fact]
        public void ALoggedEventBecomesALogRow()
        {
            Logger().Information(Properties(7), "Exported 1 order");
            Logger().Debug(Properties(7), "not stored");

            SSLog log = PXGraph.CreateInstance<SSRequestLogInq>().Logs.Select().RowCast<SSLog>().Single();
            Assert.Equal((7, "Order", "Export", "SO-000001", "Information", "Exported 1 order"),
                (log.RequestId.Value, log.ExportEntityType, log.ActionName, log.SalesOrderNbr, log.Level, log.Description));
            Assert.Contains("<Orders/>", log.ShipNotifyData);
            Assert.NotNull(log.LastModifiedDateTime);
        }

        [Fact]
        public void ClearLogDeletesTheRowsUpToTheDateAndLogsItself()
        {
            Logger().Information(Properties(1), "old");
            Logger().Information(Properties(2), "older");

            var graph = PXGraph.CreateInstance<SSRequestLogInq>();
            Assert.Equal(DateTime.Today.AddMonths(-6), graph.LogFilter.Current.FromDate);
            graph.ClearLog.Press();
            Assert.Equal(2, Logs().Length);

            graph.LogFilter.Current.FromDate = DateTime.Today.AddDays(1);
            graph.ClearLog.Press();

            SSLog log = Assert.Single(Logs());
            Assert.Equal("ClearLog", log.ActionName);
            Assert.StartsWith("Log cleared by user admin for entries before", log.Description);
        }

        [Fact]
        public void ClearLogOnAnEmptyLogWritesNothing()
        {
            var graph = PXGraph.CreateInstance<SSRequestLogInq>();
            graph.LogFilter.Current.FromDate = DateTime.Today.AddDays(1);
            graph.ClearLog.Press();

            Assert.Empty(Logs());
        }

        [Fact]
        public void DeliveryDatesAreSentAndEveryOtherFieldKept()
        {
            Setup(s => { s.ExportEntityType = "Order"; s.OrderType = "SO"; s.CurrencyRateType = "SPOT"; s.EnableDorriDorV2 = true; });
            Setup(s => s.DorriDorV2ApiKey = "v2key");
            SOOrder order = Read<SOOrder>(o => o.OrderType == "SO" && o.OrderNbr == "000001");
            order.ShipDate = DateTime.UtcNow.Date.AddDays(30);
            using (DorriDorApi(out string data))
            {
                var helper = new SSOrderHelper();
                Assert.True(helper.UpdateDeliveryDates(Read<SSSetup>(s => true), "SO-000001", order, Logger(), Properties(1), out string error), error);
                Assert.False(helper.UpdateDeliveryDates(Read<SSSetup>(s => true), "NOPE", order, Logger(), Properties(2), out error));
                Assert.Equal("The shipment NOPE was not found in DorriDor.", error);

                JObject shipment = (JObject)JObject.Parse(File.ReadAllText(data))["shipments"][0];
                Assert.Equal(order.ShipDate, DateTime.Parse((string)shipment["ship_by_date"]).ToUniversalTime().Date);
                Assert.Equal(("ups", "ups_ground", 3), ((string)shipment["carrier_code"], (string)shipment["service_code"], (int)shipment["weight"]["value"]));
            }
            Assert.Equal(3, Logs().Count(l => l.RequestId == 1 && l.Level == "Information"));
        }
    }
}
