using Serilog;
using Serilog.Core;
using Serilog.Events;

namespace DorriDor
{
  public class SSSerilogConfiguration : ISSSimpleLogger
  {
    public Logger Logger { get; set; }

    public SSSerilogConfiguration()
    {
      Logger =  new LoggerConfiguration()
        .Enrich.FromLogContext()
        .MinimumLevel.Verbose()
        .WriteTo.Trace()
        .WriteTo.Database(null, LogEventLevel.Information)
        .CreateLogger();
    }
  }
}
