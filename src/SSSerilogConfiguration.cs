/*
 * Builds the connector's logger. Every level goes to the trace sink, but only Information and
 * above reach the database sink, so Verbose and Debug messages never become log rows.
 */
using Serilog;
using Serilog.Core;
using Serilog.Events;

namespace DorriDor
{
	public class SSSerilogConfiguration : ISSSimpleLogger
	{
		public SSSerilogConfiguration() {
			Logger = new LoggerConfiguration()
				.Enrich
				.FromLogContext()
				.MinimumLevel
				.Verbose()
				.WriteTo.Trace()
				.WriteTo.Database(restrictedToMinimumLevel: LogEventLevel.Information)
				.CreateLogger();
		}

		public Logger Logger { get; set; }
	}
}
