// Small working replacement of the app's backend API (see README), for running here: an
// HttpListener on 127.0.0.1 that answers the app's JSON POSTs to <base>/<Endpoint> from a fresh
// copy of the embedded seed data, one request at a time.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LanmeRix.Server
{
    /// <summary>The backend replacement, started in-process by tests or by <see cref="Program"/>.</summary>
    public sealed class ApiServer : IDisposable
    {
        private const string BasePath = "/movil/";

        // Dates without an offset: the app's Newtonsoft reads them as local time, as they are meant.
        private static readonly JsonSerializerSettings _jsonSettings =
            new JsonSerializerSettings { DateFormatString = "yyyy-MM-ddTHH:mm:ss" };

        private readonly HttpListener _listener = new HttpListener();
        private readonly Backend _backend;
        private readonly Task _loop;
        private bool _stopped;

        private ApiServer(string hostAndPort)
        {
            Url = "http://" + hostAndPort + BasePath;
            _backend = new Backend(SeedData.Load(), Url);
            _listener.Prefixes.Add(Url);
            _listener.Start();
            _loop = Task.Run(Serve);
        }

        /// <summary>The base address for the app's NetworkService, e.g. "http://127.0.0.1:5080/movil/".</summary>
        public string Url { get; }

        /// <summary>Starts serving on the given "host:port" (e.g. "127.0.0.1:5080") with fresh seed data.</summary>
        public static ApiServer Start(string hostAndPort) => new ApiServer(hostAndPort);

        /// <summary>Starts serving on a free port of 127.0.0.1 with fresh seed data.</summary>
        public static ApiServer Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return Start(IPAddress.Loopback + ":" + port);
        }

        /// <summary>Stops serving and frees the port.</summary>
        public void Stop()
        {
            if (_stopped)
                return;
            _stopped = true;
            _listener.Close();
            _loop.Wait(TimeSpan.FromSeconds(5));
        }

        /// <summary>Same as <see cref="Stop"/>.</summary>
        public void Dispose() => Stop();

        private async Task Serve()
        {
            while (!_stopped)
            {
                try
                {
                    Handle(await _listener.GetContextAsync());
                }
                catch (Exception e) when (_stopped || e is HttpListenerException || e is ObjectDisposedException || e is IOException)
                {
                    // Stopped, or the client went away.
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            string name = path.Length > BasePath.Length ? path.Substring(BasePath.Length).Trim('/') : "";
            string contentType = "application/json; charset=utf-8", body;
            int status = 200;
            try
            {
                JObject parameters;
                if (request.HttpMethod == "GET" && name == "ActivarCuenta")
                {
                    // The link that the printed registration and activation mails carry.
                    body = _backend.Activate(request.QueryString["token"]);
                    contentType = "text/plain; charset=utf-8";
                }
                else if (request.HttpMethod != "POST" || !_backend.Routes.TryGetValue(name, out var endpoint))
                    (status, body) = (404, JsonConvert.SerializeObject("Servicio no encontrado."));
                else if ((parameters = ReadBody(request)) == null)
                    (status, body) = (400, JsonConvert.SerializeObject("La solicitud no es un objeto JSON válido."));
                else if ((string)parameters["DrasanixKey"] != _backend.ApiKey)
                    (status, body) = (401, JsonConvert.SerializeObject("Clave de acceso no válida."));
                else
                    body = JsonConvert.SerializeObject(endpoint(parameters), _jsonSettings);
            }
            catch (Exception e)
            {
                (status, body) = (500, JsonConvert.SerializeObject("Error interno del servidor."));
                Console.WriteLine($"[api] {name}: {e}");
            }
            Console.WriteLine($"[api] {request.HttpMethod} {name} {status}");
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            // Each answer closes its connection, so a replacement started again on the same port
            // never meets a connection kept from the one before.
            context.Response.KeepAlive = false;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static JObject ReadBody(HttpListenerRequest request)
        {
            string text = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            try
            {
                using var json = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None };
                return string.IsNullOrWhiteSpace(text) ? new JObject() : JToken.ReadFrom(json) as JObject;
            }
            catch (JsonReaderException)
            {
                return null;
            }
        }
    }
}
