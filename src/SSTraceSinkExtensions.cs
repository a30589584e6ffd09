/*
 * Adds a Serilog configuration method that attaches an SSTraceSink built with the given format
 * provider. The sink receives events at or above restrictedToMinimumLevel, Verbose by default.
 */
using System;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace DorriDor
{
    public static class SSTraceSinkExtensions
    {
        public static LoggerConfiguration Trace(
            this LoggerSinkConfiguration loggerConfiguration,
            IFormatProvider formatProvider = null,
            LogEventLevel restrictedToMinimumLevel = LogEventLevel.Verbose)
        {
            // A null configuration is rejected when the logger is being configured.
            if (loggerConfiguration == null)
            {
                throw new ArgumentNullException("LoggerConfiguration was not set for SSDatabaseSink.");
            }

            return loggerConfiguration.Sink(new SSTraceSink(formatProvider), restrictedToMinimumLevel);
        }
    }
}
