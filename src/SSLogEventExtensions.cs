/*
 * Turns a Serilog event carrying the six DorriDor properties into a multi-line text block for
 * trace output. It writes one "Name: value" line per field, plus the level and the rendered
 * message.
 */
using System;
using Serilog.Events;

namespace DorriDor
{
    public static class SSLogEventExtensions
    {
        public static string ToTraceMessage(this LogEvent logEvent, IFormatProvider formatProvider)
        {
            // Every indexed property must be on the event, or the indexer throws;
            // EnrichDorriDorMetadata adds all six. The request ID is parsed from its rendered
            // text, so it must render as an integer.
            var requestId = int.Parse(logEvent.Properties["RequestID"].ToString());
            var exportEntityType = logEvent.Properties["EntityType"].RemoveNonAlphanumerical();
            var actionName = logEvent.Properties["ActionName"].RemoveNonAlphanumerical();
            var salesOrderNbr = logEvent.Properties["SalesOrderNbr"].RemoveNonAlphanumerical();
            var shipmentOrderNbr = logEvent.Properties["ShipmentNbr"].RemoveNonAlphanumerical();
            // Kept unfiltered, unlike the fields above, so the stored payload keeps its
            // punctuation.
            var shipNotice = logEvent.Properties["ShipNotifyData"].ToString();  
            var level = logEvent.Level.ToString();
            var description = logEvent.RenderMessage(formatProvider);

            return $"RequestID: {requestId}\n" +
                $"ExportEntityType: {exportEntityType}\n" +
                $"ActionName: {actionName}\n" +
                $"SalesOrderNbr: {salesOrderNbr}\n" +
                $"ShipmentNbr: {shipmentOrderNbr}\n" +
                $"Level: {level}\n" +
                $"ShipNotifyData: {shipNotice}\n" +
                $"Description: {description}\n";
        }
    }
}
