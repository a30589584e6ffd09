using PX.Data;
using Serilog.Core;
using Serilog.Events;
using System;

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
      switch (logEvent.Level)
      {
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
