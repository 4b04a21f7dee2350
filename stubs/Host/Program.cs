// Stand-in for IIS: serves an ASP.NET application directory over HttpListener on 127.0.0.1.
// Usage: mono FensatorHost.exe <appDir> <port>   (run with MONO_MANAGED_WATCHER=disabled)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace FensatorHost
{
    /// <summary>A request as it crosses into the application's domain.</summary>
    [Serializable]
    public class Req
    {
        public string Verb, Path, Query, RawUrl, Version, RemoteAddr, LocalAddr;
        public int RemotePort, LocalPort;
        public string[][] Headers;
        public byte[] Body;
    }

    /// <summary>The response as it comes back.</summary>
    [Serializable]
    public class Resp
    {
        public int Status = 200;
        public string Reason = "OK";
        public List<string[]> Headers = new List<string[]>();
        public byte[] Body;
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            string dir = Path.GetFullPath(args[0]), exe = typeof(Program).Assembly.Location;
            Directory.CreateDirectory(Path.Combine(dir, "bin"));
            File.Copy(exe, Path.Combine(dir, "bin", Path.GetFileName(exe)), true);
            var host = (AppHost)ApplicationHost.CreateApplicationHost(typeof(AppHost), "/", dir);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[1] + "/");
            listener.Start();
            Console.WriteLine("Serving " + dir + " at http://127.0.0.1:" + args[1] + "/");
            while (true)
            {
                var c = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(host, c));
            }
        }

        static void Serve(AppHost host, HttpListenerContext c)
        {
            var q = c.Request;
            var res = c.Response;
            try
            {
                string path = Uri.UnescapeDataString(q.Url.AbsolutePath);
                if (path.StartsWith("/bin/", StringComparison.OrdinalIgnoreCase) || path.StartsWith("/obj/", StringComparison.OrdinalIgnoreCase))
                {
                    res.StatusCode = 404;
                    return;
                }
                var body = new MemoryStream();
                q.InputStream.CopyTo(body);
                var headers = q.Headers.AllKeys.Where(k => !k.Equals("Transfer-Encoding", StringComparison.OrdinalIgnoreCase) && !k.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                    .Select(k => new[] { k, q.Headers[k] }).ToList();
                if (body.Length > 0 || q.HasEntityBody)
                    headers.Add(new[] { "Content-Length", body.Length.ToString() });
                var r = host.Process(new Req
                {
                    Verb = q.HttpMethod, Path = path, Query = q.Url.Query.TrimStart('?'), RawUrl = q.RawUrl,
                    Version = "HTTP/" + q.ProtocolVersion, Headers = headers.ToArray(), Body = body.ToArray(),
                    RemoteAddr = q.RemoteEndPoint.Address.ToString(), RemotePort = q.RemoteEndPoint.Port,
                    LocalAddr = q.LocalEndPoint.Address.ToString(), LocalPort = q.LocalEndPoint.Port
                });
                res.StatusCode = r.Status;
                res.StatusDescription = r.Reason;
                long length = r.Body.Length;
                foreach (var h in r.Headers)
                {
                    if (h[0].Equals("Content-Length", StringComparison.OrdinalIgnoreCase)) length = long.Parse(h[1]);
                    else if (h[0].Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) res.ContentType = h[1];
                    else if (!h[0].Equals("Transfer-Encoding", StringComparison.OrdinalIgnoreCase)) res.Headers.Add(h[0], h[1]);
                }
                if (q.HttpMethod == "HEAD")
                    res.ContentLength64 = length;
                else
                {
                    res.ContentLength64 = r.Body.Length;
                    res.OutputStream.Write(r.Body, 0, r.Body.Length);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                try { res.StatusCode = 500; } catch { }
            }
            finally
            {
                try { res.Close(); } catch { }
            }
        }
    }

    /// <summary>Lives in the application's domain and runs each request through HttpRuntime.</summary>
    public class AppHost : MarshalByRefObject
    {
        public override object InitializeLifetimeService() => null;

        public Resp Process(Req r)
        {
            var w = new Worker(r);
            HttpRuntime.ProcessRequest(w);
            w.Done.WaitOne();
            w.Resp.Body = w.Out.ToArray();
            return w.Resp;
        }
    }

    class Worker : SimpleWorkerRequest
    {
        readonly Req r;
        public readonly Resp Resp = new Resp();
        public readonly MemoryStream Out = new MemoryStream();
        public readonly ManualResetEvent Done = new ManualResetEvent(false);

        public Worker(Req r) : base(r.Path.TrimStart('/'), r.Query, TextWriter.Null) { this.r = r; }

        string Header(string name) => r.Headers.FirstOrDefault(h => h[0].Equals(name, StringComparison.OrdinalIgnoreCase))?[1];

        public override string GetHttpVerbName() => r.Verb;
        public override string GetHttpVersion() => r.Version;
        public override string GetUriPath() => r.Path;
        public override string GetFilePath() => r.Path;
        /// <summary>
        /// Path info is always empty, so the whole path is taken as the file path; IIS would split
        /// off what follows a handler's file name, as in /x.ashx/rest.
        /// </summary>
        public override string GetPathInfo() => "";
        public override string GetRawUrl() => r.RawUrl;
        public override string GetQueryString() => r.Query;
        public override string GetRemoteAddress() => r.RemoteAddr;
        public override int GetRemotePort() => r.RemotePort;
        public override string GetLocalAddress() => r.LocalAddr;
        public override int GetLocalPort() => r.LocalPort;
        public override string GetServerName() => r.LocalAddr;
        public override string GetServerVariable(string name) => name == "GATEWAY_INTERFACE" ? "CGI/1.1" : base.GetServerVariable(name);
        public override string GetKnownRequestHeader(int index) => Header(GetKnownRequestHeaderName(index));
        public override string GetUnknownRequestHeader(string name) => Header(name);
        public override string[][] GetUnknownRequestHeaders() => r.Headers.Where(h => GetKnownRequestHeaderIndex(h[0]) < 0).ToArray();
        public override bool IsEntireEntityBodyIsPreloaded() => true;
        public override byte[] GetPreloadedEntityBody() => r.Body;
        public override int GetPreloadedEntityBodyLength() => r.Body.Length;
        public override int GetTotalEntityBodyLength() => r.Body.Length;
        /// <summary>
        /// The whole request body is read into memory before the application runs, unlike IIS,
        /// which can hand a large body over in parts.
        /// </summary>
        public override int ReadEntityBody(byte[] buffer, int size) => 0;
        public override void SendStatus(int statusCode, string statusDescription) { Resp.Status = statusCode; Resp.Reason = statusDescription; }
        public override void SendKnownResponseHeader(int index, string value) => Resp.Headers.Add(new[] { GetKnownResponseHeaderName(index), value });
        public override void SendUnknownResponseHeader(string name, string value) => Resp.Headers.Add(new[] { name, value });
        public override void SendResponseFromMemory(byte[] data, int length) => Out.Write(data, 0, length);
        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            var b = File.ReadAllBytes(filename);
            Out.Write(b, (int)offset, (int)(length < 0 ? b.Length - offset : length));
        }
        /// <summary>
        /// Flushing does nothing: the response is gathered in memory and sent only after the
        /// request ends, unlike IIS, which sends flushed output to the client as it goes.
        /// </summary>
        public override void FlushResponse(bool finalFlush) { }
        public override void EndOfRequest() => Done.Set();
    }
}
