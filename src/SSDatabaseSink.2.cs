using Autofac;
using Serilog.Core;
using Serilog.Events;
using System;

namespace DorriDor
{
  public class SSDatabaseSink : ILogEventSink
  {
    private readonly SSLogDataHelper _dbHelper;

    public SSDatabaseSink(IFormatProvider formatProvider)
    {
      using (ILifetimeScope scope = SSDIContainer.Scope)
      {
        ISSLoggerContext context = scope.Resolve<ISSLoggerContext>();
        context.FormatProvider = formatProvider;
        _dbHelper = new SSLogDataHelper(context);
      }
    }

    public void Emit(LogEvent logEvent) => _dbHelper.Write(logEvent);
  }
}
