/*
 * A Serilog sink that saves each event as a request-log row as soon as it is emitted. The
 * constructor resolves a logger context from the shared container scope, sets its format provider,
 * and hands it to an SSLogDataHelper.
 */
using Autofac;
using Serilog.Core;
using Serilog.Events;

namespace DorriDor
{
   public class SSDatabaseSink : ILogEventSink
    {
        private readonly SSLogDataHelper _dbHelper;

        public SSDatabaseSink(System.IFormatProvider formatProvider) {
            using (var lifetimeScope = SSDIContainer.Scope) {
                var context = lifetimeScope.Resolve<ISSLoggerContext>();
                context.FormatProvider = formatProvider;

                _dbHelper = new SSLogDataHelper(context);
            }
        }

        public void Emit(LogEvent logEvent)
        {
            _dbHelper.Write(logEvent);
        }
    }
}
