// A small stand-in for DorriDor's REST service, written from the calls the add-on makes
// (src/SSOrderHelper.cs). It serves on loopback for tests and examples only; it is not the real
// service and knows nothing beyond those calls.
//
// Usage: dotnet run --project stubs/DorriDorApi -- http://127.0.0.1:5079/ data.json
//
// The data file is re-read on every request and written back after a PUT:
//   { "apiKey": "key1", "apiPassword": "pass1", "v2ApiKey": "v2key", "orders": [...], "shipments": [...] }
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DorriDorApi
{
    /// <summary>
    /// Serves a small JSON REST imitation over HttpListener: Main starts it from the command line
    /// and blocks until SIGINT or SIGTERM, and Start can also be called in-process and stopped by
    /// disposing its result. One background thread handles requests one at a time and re-reads the
    /// data file for each request. It answers three routes: GET orders filtered by the orderNumber
    /// query value, checked against apiKey and apiPassword as Basic credentials; GET v2 shipments
    /// by external_shipment_id; and PUT v2 shipments by shipment_id, with both v2 routes checked
    /// against an api-key header. A PUT replaces the stored shipment with the body and writes the
    /// data back through a temporary file and a move. Other routes get 404, and an exception while
    /// handling gets 500.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: DorriDorApi URL DATAFILE   (for example http://127.0.0.1:5079/ data.json)");
                return 2;
            }

            var stop = new ManualResetEventSlim();
            using var sigint = PosixSignalRegistration.Create(PosixSignal.SIGINT, context => { context.Cancel = true; stop.Set(); });
            using var sigterm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, context => { context.Cancel = true; stop.Set(); });

            using (DorriDorApiServer.Start(args[0], args[1]))
            {
                Console.WriteLine("listening on " + args[0]);
                stop.Wait();
            }

            return 0;
        }
    }

    /// <summary>Runs the stand-in service inside the current process.</summary>
    public static class DorriDorApiServer
    {
        /// <summary>
        /// Starts listening on url (for example http://127.0.0.1:5079/) and serves requests on a
        /// background thread, using the data in dataFile. Disposing the result stops the server.
        /// </summary>
        public static IDisposable Start(string url, string dataFile)
        {
            if (!url.EndsWith('/'))
            {
                url += "/";
            }

            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();

            return new Server(listener, new Uri(url).AbsolutePath, Path.GetFullPath(dataFile));
        }

        private sealed class Server : IDisposable
        {
            private readonly HttpListener listener;
            private readonly string basePath;
            private readonly string dataFile;
            private readonly Thread thread;

            public Server(HttpListener listener, string basePath, string dataFile)
            {
                this.listener = listener;
                this.basePath = basePath;
                this.dataFile = dataFile;
                thread = new Thread(Run) { IsBackground = true, Name = "DorriDorApi" };
                thread.Start();
            }

            public void Dispose()
            {
                listener.Close();
                thread.Join();
            }

            private void Run()
            {
                while (true)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception e) when (e is HttpListenerException or ObjectDisposedException or InvalidOperationException)
                    {
                        return; // the listener was closed
                    }

                    try
                    {
                        Handle(context);
                    }
                    catch (Exception e)
                    {
                        try { Send(context, 500, Error(e.Message)); } catch { /* the client has gone */ }
                    }
                }
            }

            private void Handle(HttpListenerContext context)
            {
                var request = context.Request;
                var path = request.Url.AbsolutePath;
                path = path.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) ? path.Substring(basePath.Length) : path;
                var segments = path.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
                var method = request.HttpMethod;
                var data = (JObject) Parse(File.ReadAllText(dataFile));

                if (method == "GET" && segments is ["orders"])
                {
                    if (!HasBasicCredentials(request, (string) data["apiKey"], (string) data["apiPassword"]))
                    {
                        context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"DorriDor\"");
                        Send(context, 401, Error("Unauthorized"));
                        return;
                    }

                    var orderNumber = request.QueryString["orderNumber"];
                    var orders = Items(data, "orders").Where(o => orderNumber != null && (string) o["orderNumber"] == orderNumber);
                    Send(context, 200, new JObject { ["orders"] = new JArray(orders) });
                    return;
                }

                var isGet = method == "GET" && segments is ["v2", "shipments", "external_shipment_id", _];
                var isPut = method == "PUT" && segments is ["v2", "shipments", _];
                if (!isGet && !isPut)
                {
                    Send(context, 404, Error("Not found: " + method + " " + request.Url.AbsolutePath));
                    return;
                }

                var v2ApiKey = (string) data["v2ApiKey"];
                if (v2ApiKey == null || request.Headers["api-key"] != v2ApiKey)
                {
                    Send(context, 401, Error("Unauthorized: missing or wrong api-key header"));
                    return;
                }

                var id = segments[^1];
                var idField = isGet ? "external_shipment_id" : "shipment_id";
                var shipment = Items(data, "shipments").FirstOrDefault(s => (string) s[idField] == id);
                if (shipment == null)
                {
                    Send(context, 404, Error("Shipment not found: " + idField + " " + id));
                    return;
                }

                if (isGet)
                {
                    Send(context, 200, shipment);
                    return;
                }

                JObject body;
                try
                {
                    using var reader = new StreamReader(request.InputStream, request.ContentEncoding);
                    body = Parse(reader.ReadToEnd()) as JObject;
                }
                catch (JsonException)
                {
                    body = null;
                }

                if (body == null)
                {
                    Send(context, 400, Error("The request body must be a JSON object."));
                    return;
                }

                shipment.Replace(body);
                var temporaryFile = dataFile + ".tmp";
                File.WriteAllText(temporaryFile, data.ToString(Formatting.Indented));
                File.Move(temporaryFile, dataFile, overwrite: true);
                Send(context, 200, body);
            }
        }

        private static bool HasBasicCredentials(HttpListenerRequest request, string apiKey, string apiPassword)
        {
            var header = request.Headers["Authorization"];
            if (apiKey == null || header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            try
            {
                var credentials = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
                return credentials == apiKey + ":" + apiPassword;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        private static IEnumerable<JObject> Items(JObject data, string name)
            => (data[name] as JArray)?.OfType<JObject>() ?? [];

        private static JObject Error(string message) => new JObject { ["message"] = message };

        // Dates stay strings and decimals keep their digits, so stored objects come back untouched.
        private static JToken Parse(string json)
        {
            using var reader = new JsonTextReader(new StringReader(json))
            {
                DateParseHandling = DateParseHandling.None,
                FloatParseHandling = FloatParseHandling.Decimal
            };
            return JToken.ReadFrom(reader, new JsonLoadSettings { CommentHandling = CommentHandling.Ignore });
        }

        private static void Send(HttpListenerContext context, int status, JToken body)
        {
            var bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            var response = context.Response;
            response.StatusCode = status;
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes);
            response.Close();
        }
    }
}
