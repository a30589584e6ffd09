/*
 * Gives the Serilog Logger one method per level. Each method first attaches the DorriDor
 * request fields from an ISSLoggerProperties object, then writes the message. The property names
 * set here are the keys that SSLogDataHelper and ToTraceMessage read back, so renaming one breaks
 * those readers.
 */
using Serilog;
using Serilog.Core;

namespace DorriDor
{
    public static class SSLoggerExtensions
    {
        public static void Verbose(this Logger logger, ISSLoggerProperties loggerProperties, string message)
            => logger.EnrichDorriDorMetadata(loggerProperties).Verbose(message);

        public static void Debug(this Logger logger, ISSLoggerProperties loggerProperties, string message)
            => logger.EnrichDorriDorMetadata(loggerProperties).Debug(message);

        public static void Information(this Logger logger, ISSLoggerProperties loggerProperties, string message)
            => logger.EnrichDorriDorMetadata(loggerProperties).Information(message);

        public static void Warning(this Logger logger, ISSLoggerProperties loggerProperties, string message)
            => logger.EnrichDorriDorMetadata(loggerProperties).Warning(message);

        public static void Error(this Logger logger, ISSLoggerProperties loggerProperties, string message)
            => logger.EnrichDorriDorMetadata(loggerProperties).Error(message);

        public static void Fatal(this Logger logger, ISSLoggerProperties loggerProperties, string message)
            => logger.EnrichDorriDorMetadata(loggerProperties).Fatal(message);

        /// <summary>
        /// Values are read at each logging call. So when callers change loggerProperties between
        /// calls, as SSOrderHelper does with ShipNotifyData, each event carries the value current
        /// at that moment. ForContext returns a new logger and leaves the original Logger
        /// unchanged.
        /// </summary>
        public static ILogger EnrichDorriDorMetadata(this Logger logger, ISSLoggerProperties loggerProperties)
            => logger.ForContext("SalesOrderNbr", loggerProperties.SalesOrderNbr)
                .ForContext("ShipmentNbr", loggerProperties.ShipmentNbr)
                .ForContext("RequestID", loggerProperties.RequestId)
                .ForContext("EntityType", loggerProperties.EntityType)
                .ForContext("ShipNotifyData", loggerProperties.ShipNotifyData)
                .ForContext("ActionName", loggerProperties.ActionName);
    }
}
