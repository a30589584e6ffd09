using Serilog;
using Serilog.Configuration;
using System;
using Serilog.Events;

namespace DorriDor
{
    public static class SSDatabaseSinkExtensions
    {
        public static LoggerConfiguration Database(
            this LoggerSinkConfiguration loggerConfiguration,
            IFormatProvider formatProvider = null,
            LogEventLevel restrictedToMinimumLevel = LevelAlias.Minimum)
        {
            if (loggerConfiguration == null)
                throw new ArgumentNullException("LoggerConfiguration was not set for SSDatabaseSink.");

            return loggerConfiguration.Sink(new SSDatabaseSink(formatProvider), restrictedToMinimumLevel);
        }
    }
}
