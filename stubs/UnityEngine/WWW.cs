// Part of the stand-in for the Unity engine: WWW downloads over file:// paths and http://, a host named in Host.Hosts
// (a setting of the player) reached at the address given there, as a hosts file would point it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public partial class WWW : IDisposable
    {
        private static readonly HttpClient http = new HttpClient();
        private readonly CancellationTokenSource cancel = new CancellationTokenSource();
        private readonly Task task;
        private byte[] mBytes;
        private string mError;
        private long received, expected = -1;
        private AssetBundle mBundle;

        public string url { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                // When the host name is listed in Host.Hosts, the request goes to the mapped
                // address instead, whereas Unity's WWW sends it to the host as written.
                task = Fetch(new HttpRequestMessage(HttpMethod.Get, Mapped(url)), cancel.Token);
                return;
            }
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(url.Substring(7)) : url;
            if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
            // Local files are read at once in the constructor, so isDone is already true and a
            // failed read sets error, whereas Unity loads them asynchronously.
            try { mBytes = File.ReadAllBytes(path); }
            catch (Exception) { mError = "Couldn't open file " + path; mBytes = new byte[0]; }
        }

        private async Task Fetch(HttpRequestMessage request, CancellationToken token)
        {
            try
            {
                using (HttpResponseMessage res = await http.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, token))
                {
                    expected = res.Content.Headers.ContentLength ?? -1;
                    using (Stream s = await res.Content.ReadAsStreamAsync(token))
                    using (MemoryStream ms = new MemoryStream())
                    {
                        byte[] buf = new byte[16384];
                        int n;
                        while ((n = await s.ReadAsync(buf, 0, buf.Length, token)) > 0)
                        {
                            ms.Write(buf, 0, n);
                            Interlocked.Add(ref received, n);
                        }
                        if (!res.IsSuccessStatusCode) mError = (int)res.StatusCode + " " + res.ReasonPhrase;
                        mBytes = ms.ToArray();
                    }
                }
            }
            catch (Exception e)
            {
                mError = e is HttpRequestException && e.InnerException != null ? e.InnerException.Message : e.Message;
                mBytes = new byte[0];
            }
        }

        public bool isDone { get { return task == null || task.IsCompleted; } }
        public string error { get { return isDone ? mError : null; } }
        public byte[] bytes { get { return isDone ? mBytes : new byte[0]; } }
        public string text { get { return isDone ? Prefab.Utf8(mBytes) : ""; } }
        public int size { get { return isDone ? mBytes.Length : (int)Interlocked.Read(ref received); } }

        public float progress
        {
            get
            {
                if (isDone) return 1f;
                long e = expected;
                return e > 0 ? Mathf.Clamp01((float)Interlocked.Read(ref received) / e) : 0f;
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (!isDone || mError != null) return null;
                if ((object)mBundle == null)
                {
                    string file = url;
                    int q = file.IndexOf('?');
                    if (q >= 0) file = file.Substring(0, q);
                    mBundle = AssetBundle.FromBytes(mBytes, Path.GetFileNameWithoutExtension(file));
                }
                return mBundle;
            }
        }

        public void Dispose() { if (!isDone) cancel.Cancel(); }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }

        internal static string Mapped(string url)
        {
            Uri u;
            string to;
            return Uri.TryCreate(url, UriKind.Absolute, out u) && Host.Hosts.TryGetValue(u.Host, out to) ? u.Scheme + "://" + to + u.PathAndQuery : url;
        }
    }

    public static partial class Host
    {
        /// <summary>Host names pointed at another address (host:port), as a hosts file would.</summary>
        public static readonly Dictionary<string, string> Hosts = new Dictionary<string, string>();
    }
}
