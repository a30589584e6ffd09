using PX.Data;
using Serilog.Events;
using System.Collections.Generic;

namespace DorriDor
{
  public class SSLogDataHelper
  {
    private readonly SSRequestLogInq _graph;
    private readonly ISSLoggerContext _context;

    public SSLogDataHelper()
    {
      this._graph = PXGraph.CreateInstance<SSRequestLogInq>();
    }

    public SSLogDataHelper(ISSLoggerContext context)
    {
      this._graph = PXGraph.CreateInstance<SSRequestLogInq>();
      this._context = context;
    }

    public void Write(LogEvent logInfo)
    {
      MapLogInfoData(logInfo, this._graph.Logs.Insert());
      this._graph.Persist();
    }

    public void Write(IList<LogEvent> logEvents)
    {
      foreach (var logEvent in logEvents)
        MapLogInfoData(logEvent, this._graph.Logs.Insert());
      this._graph.Persist();
    }

    private void MapLogInfoData(LogEvent logEvent, SSLog log)
    {
      log.RequestId = int.Parse(logEvent.Properties["RequestID"].ToString());
      log.ExportEntityType = logEvent.Properties["EntityType"].RemoveNonAlphanumerical();
      log.ActionName = logEvent.Properties["ActionName"].RemoveNonAlphanumerical();
      log.SalesOrderNbr = logEvent.Properties["SalesOrderNbr"].RemoveNonAlphanumerical();
      log.ShipmentNbr = logEvent.Properties["ShipmentNbr"].RemoveNonAlphanumerical();
      log.Level = logEvent.Level.ToString();
      log.ShipNotifyData = logEvent.Properties["ShipNotifyData"].ToString();
      log.Description = logEvent.RenderMessage(this._context.FormatProvider);
    }
  }
}
