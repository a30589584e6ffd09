/*
 * Tests the Serilog logger that stores events as SSLog rows. Logger resolves the add-on's logger
 * from a scope of SSDIContainer, and Properties builds the property object whose values end up in
 * the row's columns. The delivery-date tests reuse both helpers. The tests cover which levels are
 * stored, a write through the sink's helper outside any graph, verbose tracing to standard error,
 * and the Clear Log action with its own log entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autofac;
using PX.Data;
using Serilog.Events;
using Serilog.Parsing;
using Xunit;

namespace DorriDor.Tests
{
    public class LogTests : Company
    {
        internal static Serilog.Core.Logger Logger()
        {
            // Each call opens a new scope and returns the logger resolved from it.
            using (var scope = SSDIContainer.Scope)
            {
                return scope.Resolve<ISSSimpleLogger>().Logger;
            }
        }

        /// <summary>
        /// RequestId groups the rows of one request. The other values fill the entity, action,
        /// document and payload columns of the row.
        /// </summary>
        internal static SSLoggerProperties Properties(int requestId) => new SSLoggerProperties
        {
            RequestId = requestId, EntityType = "Order", ActionName = "Export", SalesOrderNbr = "SO-000001", ShipmentNbr = "", ShipNotifyData = "<Orders/>"
        };

        [Fact]
        public void ALoggedEventBecomesALogRow()
        {
            Logger().Information(Properties(7), "Exported 1 order");
            // Debug is below the stored level, so the single row expected below is the Information
            // event.
            Logger().Debug(Properties(7), "not stored");

            SSLog log = PXGraph.CreateInstance<SSRequestLogInq>().Logs.Select().RowCast<SSLog>().Single();
            Assert.Equal((7, "Order", "Export", "SO-000001", "Information", "Exported 1 order"),
                (log.RequestId.Value, log.ExportEntityType, log.ActionName, log.SalesOrderNbr, log.Level, log.Description));
            Assert.Contains("<Orders/>", log.ShipNotifyData);
            Assert.NotNull(log.LastModifiedDateTime);
        }

        [Fact]
        public void AHelperWithoutAContextStillSavesTheRow()
        {
            var properties = new Dictionary<string, object> { ["RequestID"] = 7, ["EntityType"] = "Order", ["ActionName"] = "Export", ["SalesOrderNbr"] = "SO-000001", ["ShipmentNbr"] = "", ["ShipNotifyData"] = "" };
            // The event is assembled by hand, with scalar properties keyed by name, including
            // RequestID spelled this way, and passed straight to the helper.
            new SSLogDataHelper().Write(new LogEvent(DateTimeOffset.Now, LogEventLevel.Information, null, new MessageTemplateParser().Parse("Exported 1 order"),
                properties.Select(p => new LogEventProperty(p.Key, new ScalarValue(p.Value)))));

            Assert.Equal("Exported 1 order", Assert.Single(Logs()).Description);
        }

        [Fact]
        public void AVerboseEventIsTraced()
        {
            // Standard error is redirected into a buffer and restored in finally, so a throwing
            // call cannot leave the process writing there.
            TextWriter error = Console.Error;
            var trace = new StringWriter();
            Console.SetError(trace);
            try { Logger().Verbose(Properties(7), "checked the order"); }
            finally { Console.SetError(error); }

            Assert.Contains("Description: checked the order", trace.ToString());
        }

        [Fact]
        public void ClearLogDeletesTheRowsUpToTheDateAndLogsItself()
        {
            Logger().Information(Properties(1), "old");
            Logger().Information(Properties(2), "older");

            var graph = PXGraph.CreateInstance<SSRequestLogInq>();
            // The default cut-off is six months back, so this first clear keeps both rows written
            // today.
            Assert.Equal(DateTime.Today.AddMonths(-6), graph.LogFilter.Current.FromDate);
            graph.ClearLog.Press();
            Assert.Equal(2, Logs().Length);

            // A cut-off of tomorrow covers today's rows. They are deleted, and the ClearLog row
            // written afterwards is the one that remains.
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
            // With nothing to delete, no ClearLog row is written either.
            graph.ClearLog.Press();

            Assert.Empty(Logs());
        }
    }
}
