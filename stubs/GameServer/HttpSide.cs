// Stands in for the game's HTTP servers: serves the files under a folder; and for the English channel's account
// service (POST /api.php?a=ACTION, a form field json), which keeps the accounts signed in while it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.Json;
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
                if (path == "/api.php" && ctx.Request.HttpMethod == "POST")
                {
                    byte[] body = System.Text.Encoding.UTF8.GetBytes(Account(ctx.Request.QueryString["a"], new StreamReader(ctx.Request.InputStream).ReadToEnd()));
                    res.StatusCode = 200;
                    res.ContentLength64 = body.Length;
                    res.OutputStream.Write(body, 0, body.Length);
                }
                else if ((ctx.Request.HttpMethod == "GET" || ctx.Request.HttpMethod == "POST")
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

        // Each account: name, password, device id; its id is its place in the list + 1.
        static readonly List<string[]> accounts = new List<string[]>();

        // Answers as EngAndroidSDKManager reads it: {"code":0,"id":N} or {"code":ERROR} (its ShowCodeTip's numbers).
        // A login of a name not yet known takes that account in, as typed.
        static string Account(string action, string form)
        {
            string json = "{}";
            foreach (string pair in form.Split('&'))
                if (pair.StartsWith("json=")) json = WebUtility.UrlDecode(pair.Substring(5));
            JsonElement p = JsonDocument.Parse(json).RootElement;
            Func<string, string> f = k => p.TryGetProperty(k, out JsonElement v) ? v.ToString() : "";
            lock (accounts)
            {
                int byName = accounts.FindIndex(a => a[0] == f("uName")), byId = int.TryParse(f("uid"), out int uid) ? uid - 1 : -1;
                int code = 0, id = -1;
                switch (action)
                {
                    case "login":
                    case "register":
                        if (f("uName") == "" || f("uPwd") == "") code = 2;
                        else if (byName >= 0 && action == "register") code = 8;
                        else if (byName >= 0 && accounts[byName][1] != f("uPwd")) code = 12;
                        else if (byName >= 0) id = byName;
                        else { accounts.Add(new[] { f("uName"), f("uPwd"), "" }); id = accounts.Count - 1; }
                        break;
                    case "quickRegister":
                        id = accounts.FindIndex(a => a[2] == f("IMEI"));
                        if (f("IMEI") == "") code = 4;
                        else if (id < 0) { accounts.Add(new[] { "", "", f("IMEI") }); id = accounts.Count - 1; }
                        break;
                    case "bindUser":
                    case "changePwd":
                        if (byId < 0 || byId >= accounts.Count) code = 15;
                        else if (action == "bindUser" && byName >= 0) code = 8;
                        else if (action == "changePwd" && accounts[byId][1] != f("uOldPwd")) code = 19;
                        else if (action == "bindUser") { accounts[byId][0] = f("uName"); accounts[byId][1] = f("uPwd"); id = byId; }
                        else accounts[byId][1] = f("uNewPwd");
                        break;
                    default:
                        if (byId < 0 || byId >= accounts.Count) code = 15;
                        break;
                }
                Program.Log("account " + action + " " + f("uName") + f("IMEI") + " code " + code + (id >= 0 ? " id " + (id + 1) : ""));
                // An id goes out only with code 0, so a changePwd or default action that succeeds
                // answers {"code":0} alone.
                return id >= 0 && code == 0 ? "{\"code\":0,\"id\":" + (id + 1) + "}" : "{\"code\":" + code + "}";
            }
        }
    }
}
