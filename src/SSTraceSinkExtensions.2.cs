using Serilog;
using Serilog.Configuration;
using Serilog.Events;
using System;

namespace DorriDor
{
  public static class SSTraceSinkExtensions
  {
    /// <summary>
    /// Adds a sink that writes log events to a trace listener.
    /// </summary>
    /// <param name="loggerConfiguration">The logger configuration.</param>
    /// <param name="formatProvider">Supplies culture-specific formatting information, or null.</param>
    /// <param name="restrictedToMinimumLevel">The minimum level for
    /// events passed through the sink.</param>
    /// <returns>Logger configuration, allowing configuration to continue.</returns>
    /// <exception cref="ArgumentNullException">A required parameter is null.</exception>
    public static LoggerConfiguration Trace(
        this LoggerSinkConfiguration loggerConfiguration,
        IFormatProvider formatProvider = null,
        LogEventLevel restrictedToMinimumLevel = LogEventLevel.Verbose)
    {
      if (loggerConfiguration == null) throw new ArgumentNullException("LoggerConfiguration was not set for SSDatabaseSink.");
      return loggerConfiguration.Sink(new SSTraceSink(formatProvider), restrictedToMinimumLevel);
    }
  }
}
