// Stand-in server (not the real services): plays the shop's website API, the postage-ordering
// service and the outside services the core library calls, on 127.0.0.1 only. Each service sits
// under its own path prefix and keeps its state in memory, seeded from its file in data/.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    /// <summary>
    /// One request as the handlers see it: the path below the service's prefix, without slashes at its ends.
    /// </summary>
    public class Request
    {
        public string Method;
        public string Path;
        public NameValueCollection Query;
        public NameValueCollection Headers;
        public string Body;
        public string BaseUrl;

        /// <summary>
        /// The body read as JSON.
        /// </summary>
        public JToken Json => string.IsNullOrEmpty(Body) ? null : JToken.Parse(Body);
    }

    /// <summary>
    /// The answer a handler gives.
    /// </summary>
    public class Response
    {
        public int Status = 200;
        public string ContentType = "application/json";
        public byte[] Body = new byte[0];
        public NameValueCollection Headers = new NameValueCollection();

        public static Response Json(object value, int status = 200)
        {
            return new Response { Status = status, Body = Encoding.UTF8.GetBytes(value is JToken t ? t.ToString(Formatting.None) : JsonConvert.SerializeObject(value)) };
        }

        public static Response Text(string text, int status = 200, string contentType = "text/plain")
        {
            return new Response { Status = status, ContentType = contentType, Body = Encoding.UTF8.GetBytes(text ?? "") };
        }

        public static Response Bytes(byte[] body, string contentType)
        {
            return new Response { ContentType = contentType, Body = body };
        }
    }

    /// <summary>
    /// A service the server plays, under one path prefix.
    /// </summary>
    public interface IService
    {
        string Prefix { get; }
        Response Handle(Request request);
    }

    /// <summary>
    /// Listens on 127.0.0.1 and hands each request to the service whose prefix it starts with.
    /// Requests are handled one at a time, so services need no locking of their own.
    /// </summary>
    public class StandInServer
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly object gate = new object();
        public readonly Dictionary<string, IService> Services = new Dictionary<string, IService>(StringComparer.OrdinalIgnoreCase);
        public readonly string BaseUrl;
        public readonly string DataFolder;

        public StandInServer(int port, string dataFolder = null)
        {
            BaseUrl = "http://127.0.0.1:" + port + "/";
            DataFolder = dataFolder ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            listener.Prefixes.Add(BaseUrl);
            foreach (var type in typeof(StandInServer).Assembly.GetTypes().Where(t => typeof(IService).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract))
            {
                var service = (IService)Activator.CreateInstance(type, this);
                Services[service.Prefix] = service;
            }
        }

        /// <summary>
        /// The service of the given type, for a test to look at its state.
        /// </summary>
        public T Get<T>() where T : IService
        {
            return Services.Values.OfType<T>().First();
        }

        /// <summary>
        /// Reads a seed file of data/ as JSON.
        /// </summary>
        public JObject ReadData(string name)
        {
            return JObject.Parse(File.ReadAllText(Path.Combine(DataFolder, name)));
        }

        public void Start()
        {
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                new Thread(() => Serve(context)) { IsBackground = true }.Start();
            }
        }

        private void Serve(HttpListenerContext context)
        {
            Response response;
            try
            {
                var path = context.Request.Url.AbsolutePath.Trim('/');
                var slash = path.IndexOf('/');
                var prefix = slash < 0 ? path : path.Substring(0, slash);
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                var request = new Request
                {
                    Method = context.Request.HttpMethod,
                    Path = slash < 0 ? "" : Uri.UnescapeDataString(path.Substring(slash + 1)),
                    Query = System.Web.HttpUtility.ParseQueryString(context.Request.Url.Query),
                    Headers = context.Request.Headers,
                    Body = body,
                    BaseUrl = BaseUrl + prefix + "/"
                };
                if (Services.TryGetValue(prefix, out var service))
                {
                    lock (gate)
                    {
                        response = service.Handle(request) ?? Response.Text("Not found", 404);
                    }
                }
                else
                {
                    response = Response.Text("Not found", 404);
                }
            }
            catch (Exception ex)
            {
                response = Response.Text(ex.ToString(), 500);
            }
            try
            {
                context.Response.KeepAlive = false;
                context.Response.StatusCode = response.Status;
                context.Response.ContentType = response.ContentType;
                context.Response.Headers.Add(response.Headers);
                context.Response.ContentLength64 = response.Body.Length;
                context.Response.OutputStream.Write(response.Body, 0, response.Body.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
            }
        }

        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 5055;
            var server = new StandInServer(port);
            server.Start();
            Console.WriteLine("Stand-in server listening on " + server.BaseUrl + " (" + string.Join(", ", server.Services.Keys) + ")");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
