using Serilog;
using Serilog.Core;

namespace DorriDor
{
  public static class SSLoggerExtensions
  {
    public static void Verbose(this Logger logger, ISSLoggerProperties loggerProperties, string message) =>
      logger.EnrichDorriDorMetadata(loggerProperties).Verbose(message);
    public static void Debug(this Logger logger, ISSLoggerProperties loggerProperties, string message) =>
      logger.EnrichDorriDorMetadata(loggerProperties).Debug(message);
    public static void Information(this Logger logger, ISSLoggerProperties loggerProperties, string message) =>
      logger.EnrichDorriDorMetadata(loggerProperties).Information(message);
    public static void Warning(this Logger logger, ISSLoggerProperties loggerProperties, string message) =>
      logger.EnrichDorriDorMetadata(loggerProperties).Warning(message);
    public static void Error(this Logger logger, ISSLoggerProperties loggerProperties, string message) =>
      logger.EnrichDorriDorMetadata(loggerProperties).Error(message);
    public static void Fatal(this Logger logger, ISSLoggerProperties loggerProperties, string message) =>
      logger.EnrichDorriDorMetadata(loggerProperties).Fatal(message);
    public static ILogger EnrichDorriDorMetadata(this Logger logger, ISSLoggerProperties loggerProperties) =>
      logger
        .ForContext("SalesOrderNbr", loggerProperties.SalesOrderNbr) // Sales Order number,
        .ForContext("ShipmentNbr", loggerProperties.ShipmentNbr) //Shipment number,
        .ForContext("RequestID", loggerProperties.RequestId) //Request unique identifier
        .ForContext("EntityType", loggerProperties.EntityType) //Entity which failed
        .ForContext("ShipNotifyData", loggerProperties.ShipNotifyData) //Sales Order or Shipment data sent to DorriDor
        .ForContext("ActionName", loggerProperties.ActionName); //The API operation

  }
}
