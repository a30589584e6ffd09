using Serilog.Events;
using System;

namespace DorriDor
{
    public static class SSLogEventExtensions
    {
        public static string ToTraceMessage(this LogEvent logEvent, IFormatProvider formatProvider)
        {
            int requestId = Int32.Parse(logEvent.Properties["RequestID"].ToString());
            string exportEntity = logEvent.Properties["EntityType"].RemoveNonAlphanumerical();
            string action = logEvent.Properties["ActionName"].RemoveNonAlphanumerical();
            string salesOrderNbr = logEvent.Properties["SalesOrderNbr"].RemoveNonAlphanumerical();
            string shipmentNbr = logEvent.Properties["ShipmentNbr"].RemoveNonAlphanumerical();
            string shipNotifyData = logEvent.Properties["ShipNotifyData"].ToString();

            string level = logEvent.Level.ToString();
            string message = logEvent.RenderMessage(formatProvider);
             
            return $"RequestID: {requestId}\n" +
             "ExportEntityType: " + exportEntity + "\n" +
             "ActionName: " + action + "\n" +
             "SalesOrderNbr: " + salesOrderNbr + "\n" +
             "ShipmentNbr: " + shipmentNbr + "\n" +
             "Level: " + level + "\n" +
             "ShipNotifyData: " + shipNotifyData + "\n" +
             "Description: " + message + "\n";
        }
    }
}
