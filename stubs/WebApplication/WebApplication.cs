// Stand-in for the web application that the daemon plug-ins call (PluginCore.Server's WebProtocol,
// WebIP4Server, WebPort and WebPage), which commands the players. It listens on 127.0.0.1, records
// and prints each request it gets, and answers by the request's responderId and action (from the
// query string or the posted form): the scheduler's gettasks with the task lines it was given, one
// a line; its execute calls, naming the task whose parameters were given; the terminal-status batch
// (screenstate_bat); the reboot query with its window and the send-retry query; and the LED
// plug-in's LEDService FindByDeviceId (its query posted in the field data, the device in guments)
// with the LED model it holds for that device as JSON (null when none). Any other request is
// answered 404.
// Start: mono stubs/WebApplication/bin/Debug/net48/WebApplication.exe PORT [TASKS_FILE], the port
// of WebPort in the server's ServerSetting.xml; it runs until stopped.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace RendaDex.Stubs.WebApplication
{
    public class WebApplication : IDisposable
    {
        /// <summary>A request as it came: its method, URL, and parameters of query string and form.</summary>
        public class Request
        {
            public string Method;
            public string Url;
            public NameValueCollection Parameters;
        }

        /// <summary>The scheduler's tasks: name, parameters of its execute call and type (such as perDay), tab-separated.</summary>
        public readonly List<string> Tasks = new List<string>();

        /// <summary>The LED models, as JSON, by device id.</summary>
        public readonly Dictionary<string, string> LEDs = new Dictionary<string, string>();

        /// <summary>The answers by "responderId.action" (or "responderId.class.method"), each computed from the request; null is answered 404.</summary>
        private readonly Dictionary<string, Func<Request, string>> Answers;

        private readonly List<Request> requests = new List<Request>();
        private readonly HttpListener listener = new HttpListener();

        public WebApplication(int port)
        {
            Answers = new Dictionary<string, Func<Request, string>>
            {
                { "scheduler.gettasks", request => string.Join("\n", Tasks) },
                { "scheduler.execute", request => Tasks.Select(task => task.Split('\t'))
                    .Where(fields => request.Url.EndsWith("&" + fields[1])).Select(fields => "executed " + fields[0]).FirstOrDefault() },
                { "PlayerResponder.screenstate_bat", request => "screen state batch " + requests.Count(r => r.Url == request.Url) + " started" },
                { "PlayerResponder.reboot", request => "reboot window " + request.Parameters["begin"] + " to " + request.Parameters["end"] },
                { "PlayerResponder.sendretry", request => "send retry, interval " + request.Parameters["time"] + " seconds" },
                { "common.LEDService.FindByDeviceId", request =>
                    {
                        string led;
                        return LEDs.TryGetValue(request.Parameters["guments"].Trim('[', ']', '\''), out led) ? led : "null";
                    } },
            };
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>The requests received so far.</summary>
        public Request[] Requests
        {
            get { lock (requests) return requests.ToArray(); }
        }

        static void Main(string[] args)
        {
            var application = new WebApplication(int.Parse(args[0]));
            if (args.Length > 1) application.Tasks.AddRange(File.ReadAllLines(args[1]));
            Console.WriteLine("Web application stand-in listening on port " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // closed
                }
                var request = new Request { Method = context.Request.HttpMethod, Url = context.Request.RawUrl, Parameters = new NameValueCollection(context.Request.QueryString) };
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    request.Parameters.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
                    request.Parameters.Add(HttpUtility.ParseQueryString(request.Parameters["data"] ?? ""));
                }
                lock (requests) requests.Add(request);
                Console.WriteLine(request.Method + " " + request.Url);

                Func<Request, string> answer;
                string text = Answers.TryGetValue(request.Parameters["responderId"] + "." + (request.Parameters["action"] ?? request.Parameters["class"] + "." + request.Parameters["method"]), out answer) ? answer(request) : null;
                context.Response.StatusCode = text == null ? 404 : 200;
                byte[] bytes = Encoding.UTF8.GetBytes(text ?? "no answer to " + request.Url);
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
