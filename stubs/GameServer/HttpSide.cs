// Stands in for the game's HTTP servers: serves the files under a folder.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace GameServer
{
    public static class HttpSide
    {
        public static void Start(string root, int port)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Thread t = new Thread(() => Serve(listener, root));
            t.IsBackground = true;
            t.Start();
            Program.Log("http listening " + port);
        }

        static void Serve(HttpListener listener, string root)
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(ctx, root));
            }
        }

        static void Answer(HttpListenerContext ctx, string root)
        {
            string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath);
            Program.Log(ctx.Request.HttpMethod + " " + path);
            HttpListenerResponse res = ctx.Response;
            try
            {
                string file = Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
                if ((ctx.Request.HttpMethod == "GET" || ctx.Request.HttpMethod == "POST")
                    && file.StartsWith(root) && File.Exists(file))
                {
                    byte[] body = File.ReadAllBytes(file);
                    res.StatusCode = 200;
                    res.ContentLength64 = body.Length;
                    res.OutputStream.Write(body, 0, body.Length);
                }
                else
                {
                    res.StatusCode = 404;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                res.StatusCode = 500;
            }
            res.Close();
        }
    }
}
