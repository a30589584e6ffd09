/*
 * Test support: every test starts from the example company (example/company.json) loaded into
 * the stand-in's store, with the host's settings as the example sets them; tests run one at a
 * time because the store is process-wide.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using PX.Data;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorriDor.Tests
{
    public abstract class Company
    {
        protected Company()
        {
            PXHostSettings.Reset();
            PXHostSettings.BusinessDate = DateTime.Today;
            PXHostSettings.AskExtAnswer = WebDialogResult.OK;
            PXHostSettings.AskAnswer = WebDialogResult.Yes;
            PXDatabaseStore.Load(Path.Combine(AppContext.BaseDirectory, "company.json"));
            Environment.SetEnvironmentVariable("DORRIDOR_API_URL", null);
        }

        /// <summary>Sets the preferences through the preferences screen and saves them.</summary>
        protected static void Setup(Action<SSSetup> set)
        {
            var graph = PXGraph.CreateInstance<SSSetupMaint>();
            SSSetup row = graph.Setup.SelectSingle() ?? graph.Setup.Insert();
            var copy = (SSSetup)graph.Setup.Cache.CreateCopy(row);
            set(copy);
            graph.Setup.Current = graph.Setup.Update(copy);
            graph.Save.Press();
        }

        protected static void Publish() => new SSCustomizationPlugin().UpdateDatabase();

        /// <summary>Runs the action with the given culture as the thread's current culture.</summary>
        protected static void InCulture(string name, Action action)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(name);
            try { action(); }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        protected static T Read<T>(Func<T, bool> where) where T : class, IBqlTable, new()
            => PXSelectReadonly<T>.Select(PXGraph.CreateInstance<SSRequestLogInq>()).RowCast<T>().FirstOrDefault(where);

        protected static SSLog[] Logs()
            => PXSelectReadonly<SSLog>.Select(PXGraph.CreateInstance<SSRequestLogInq>()).RowCast<SSLog>().ToArray();

        /// <summary>Starts the DorriDor API replacement on a free loopback port with the example's data, and points the add-on at it.</summary>
        protected static IDisposable DorriDorApi(out string dataFile)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            dataFile = Path.GetTempFileName();
            File.Copy(Path.Combine(AppContext.BaseDirectory, "dorridor.json"), dataFile, true);
            string url = $"http://127.0.0.1:{port}/";
            Environment.SetEnvironmentVariable("DORRIDOR_API_URL", url);
            return global::DorriDorApi.DorriDorApiServer.Start(url, dataFile);
        }
    }
}
