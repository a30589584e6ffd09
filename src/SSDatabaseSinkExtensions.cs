/*
 * Adds a Serilog configuration method that attaches an SSDatabaseSink. The sink gets the format
 * provider used to render messages, and callers can set the lowest level it receives, Verbose by
 * default.
 */
using System;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace DorriDor
{
    public static class SSDatabaseSinkExtensions
    {
        public static LoggerConfiguration Database(
            this LoggerSinkConfiguration loggerConfiguration,
            IFormatProvider formatProvider = null,
            LogEventLevel restrictedToMinimumLevel = LogEventLevel.Verbose)
        {
            // A null configuration is rejected when the logger is being configured, not when an
            // event is written.
            if (loggerConfiguration == null)
            {
                throw new ArgumentNullException("LoggerConfiguration was not set for SSDatabaseSink.");
            }

            return loggerConfiguration.Sink(new SSDatabaseSink(formatProvider), restrictedToMinimumLevel);
        }
    }
}
