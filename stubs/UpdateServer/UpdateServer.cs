/*
 * Stand-in for the maker's download site that 003 ActualizadorSRM reads (not a part of the product).
 * A plain HTTP file server on this machine: GET /<name> answers the file <dir>/<name> (the version
 * file named by urlDescargaNational, the app info of urlDescargainfo, the package of urlUpdateAPP,
 * and the zips and change log the version file names), 404 when it is missing. It holds only what a
 * run puts in its folder. Start: mono UpdateServer.exe DIR [PORT] (default 8003).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace UpdateServer
{
    public class FileServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string dir;
        public string BaseUrl { get; }
        /// <summary>Paths requested, in order.</summary>
        public List<string> Requests { get; } = new List<string>();

        public FileServer(string dir, int port)
        {
            this.dir = Path.GetFullPath(dir);
            BaseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(ctx));
            }
        }

        void Answer(HttpListenerContext ctx)
        {
            string name = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath.TrimStart('/'));
            lock (Requests) Requests.Add("/" + name);
            string path = Path.GetFullPath(Path.Combine(dir, name));
            try
            {
                if (ctx.Request.HttpMethod != "GET" || !path.StartsWith(dir + Path.DirectorySeparatorChar) || !File.Exists(path))
                {
                    ctx.Response.StatusCode = 404;
                }
                else
                {
                    byte[] body = File.ReadAllBytes(path);
                    ctx.Response.ContentType = "application/octet-stream";
                    ctx.Response.ContentLength64 = body.Length;
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                }
                ctx.Response.Close();
            }
            catch (Exception) { }
        }

        public void Dispose()
        {
            listener.Close();
        }

        static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: UpdateServer.exe DIR [PORT]");
                Environment.Exit(2);
            }
            using (var server = new FileServer(args[0], args.Length > 1 ? int.Parse(args[1]) : 8003))
            {
                Console.WriteLine("serving " + server.BaseUrl + " from " + Path.GetFullPath(args[0]));
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
