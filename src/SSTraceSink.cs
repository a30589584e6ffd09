/*
 * Serilog sink that passes each log event to the Acumatica trace, choosing the trace severity from
 * the event's level.
 */
using System;
using Serilog.Core;
using Serilog.Events;
using PX.Data;

namespace DorriDor
{
    internal class SSTraceSink : ILogEventSink
    {
        private readonly IFormatProvider _formatProvider;

        public SSTraceSink(IFormatProvider formatProvider)
        {
            _formatProvider = formatProvider;
        }
        public void Emit(LogEvent logEvent)
        {
            // Debug and Information both become trace information, and Error and Fatal both become
            // trace errors. Verbose becomes trace information too; any level not listed goes to the default branch and
            // throws.
            switch (logEvent.Level)
            {
                case LogEventLevel.Verbose:
                case LogEventLevel.Debug:
                case LogEventLevel.Information:
                    PXTrace.WriteInformation(logEvent.ToTraceMessage(_formatProvider));
                    break;
                case LogEventLevel.Warning:
                    PXTrace.WriteWarning(logEvent.ToTraceMessage(_formatProvider));
                    break;
                case LogEventLevel.Error:
                case LogEventLevel.Fatal:
                    PXTrace.WriteError(logEvent.ToTraceMessage(_formatProvider));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
