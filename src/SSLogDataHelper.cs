/*
 * Writes Serilog events as SSLog rows through one SSRequestLogInq graph created with the helper.
 * Each event becomes one inserted row, filled from the event's DorriDor properties. The
 * single-event Write saves at once. The list Write inserts every row, then saves them all with one
 * Persist.
 */
using System.Collections.Generic;
using PX.Data;
using Serilog.Events;

namespace DorriDor
{
	public class SSLogDataHelper
	{
		private readonly SSRequestLogInq _graph;
		/// <summary>
		/// Supplies the format provider used to render messages; only the constructor that takes a
		/// context sets it.
		/// </summary>
		private readonly ISSLoggerContext _context;

		public SSLogDataHelper() {
			_graph = PXGraph.CreateInstance<SSRequestLogInq>();
		}
		
		public SSLogDataHelper(ISSLoggerContext context) {
			_graph = PXGraph.CreateInstance<SSRequestLogInq>();
			_context = context;
		}

		public void Write(LogEvent logInfo)
		{
			var log = _graph.Logs.Insert();
			MapLogInfoData(logInfo, log);
			_graph.Persist();
		}

		public void Write(IList<LogEvent> logEvents)
		{
			foreach (var item in logEvents)
			{
				var log = _graph.Logs.Insert();
				MapLogInfoData(item, log);
			}

			_graph.Persist();
		}

		private void MapLogInfoData(LogEvent logEvent, SSLog log)
		{
			// All six property keys must be present, as EnrichDorriDorMetadata provides. Text
			// fields are reduced to letters, digits, spaces and hyphens, which also strips the
			// quotes Serilog puts around rendered strings. ShipNotifyData is stored exactly as
			// rendered.
			log.RequestId = int.Parse(logEvent.Properties["RequestID"].ToString());
			log.ExportEntityType = logEvent.Properties["EntityType"].RemoveNonAlphanumerical();
			log.ActionName = logEvent.Properties["ActionName"].RemoveNonAlphanumerical();
			log.SalesOrderNbr = logEvent.Properties["SalesOrderNbr"].RemoveNonAlphanumerical();
			log.ShipmentNbr = logEvent.Properties["ShipmentNbr"].RemoveNonAlphanumerical();
			log.Level = logEvent.Level.ToString();
			log.ShipNotifyData = logEvent.Properties["ShipNotifyData"].ToString();
			log.Description = logEvent.RenderMessage(_context?.FormatProvider);
		}
	}
}
