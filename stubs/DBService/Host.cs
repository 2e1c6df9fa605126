// Stand-in for the web server of the DB web service. Mono's xsp4 would serve this site, but the
// xsp4 of this machine's Mono does not start (it asks Mono.Security for TLS types that Mono 6 no
// longer has), so this program serves it the same way: through Mono's ASP.NET, which runs
// DBService.asmx. It listens at the address of the client's setting (its default in DBServiceClient's
// Settings.cs) until it is stopped. Start it with `mono stubs/DBService/bin/DBService.dll`.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace RendaDex.Stubs.DBService
{
    public static class Program
    {
        static void Main()
        {
            var address = new Uri(new DBServiceClient.DBClient.DBService().Url);
            string site = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            var host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", site);
            host.Serve(address.GetLeftPart(UriPartial.Authority) + "/");
        }
    }

    /// <summary>Runs in the site's ASP.NET domain: hands each request it hears to ASP.NET.</summary>
    public class Host : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Serve(string prefix)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("DB web service stand-in at " + prefix + "DBService.asmx");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(state => HttpRuntime.ProcessRequest(new Request(context)));
            }
        }
    }

    /// <summary>One request of the listener, as ASP.NET reads and answers it.</summary>
    class Request : SimpleWorkerRequest
    {
        readonly HttpListenerContext context;

        public Request(HttpListenerContext context)
            : base(context.Request.Url.AbsolutePath.TrimStart('/'), context.Request.Url.Query.TrimStart('?'), null)
        {
            this.context = context;
        }

        public override string GetHttpVerbName() { return context.Request.HttpMethod; }

        public override string GetKnownRequestHeader(int index) { return context.Request.Headers[GetKnownRequestHeaderName(index)]; }

        public override string GetUnknownRequestHeader(string name) { return context.Request.Headers[name]; }

        public override bool IsEntireEntityBodyIsPreloaded() { return true; }

        public override byte[] GetPreloadedEntityBody()
        {
            var body = new MemoryStream();
            context.Request.InputStream.CopyTo(body);
            return body.ToArray();
        }

        public override void SendStatus(int statusCode, string statusDescription) { context.Response.StatusCode = statusCode; }

        public override void SendKnownResponseHeader(int index, string value) { SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value); }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            // The listener takes these two through its own properties.
            if (name == "Content-Length")
                context.Response.ContentLength64 = long.Parse(value);
            else if (name == "Content-Type")
                context.Response.ContentType = value;
            else
                context.Response.Headers[name] = value;
        }

        public override void SendResponseFromMemory(byte[] data, int length) { context.Response.OutputStream.Write(data, 0, length); }

        public override void FlushResponse(bool finalFlush) { }

        public override void EndOfRequest() { context.Response.Close(); }
    }
}
