// Stand-in for UnityEngine: WWW and WWWForm, real HTTP (and file reads) through the host's hosts table.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task task;
        byte[] body;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            task = Task.Run(() => Fetch(url, postData, headers));
            lock (pending) pending.Add(task);
        }

        static readonly List<Task> pending = new List<Task>();

        /// <summary>
        /// Waits (up to 30 s) for the requests of the frames before: each one is done on the frame after it was made,
        /// so that runs repeat exactly whatever the server's speed.
        /// </summary>
        internal static void WaitPending()
        {
            Task[] tasks;
            lock (pending) { tasks = pending.ToArray(); pending.Clear(); }
            Task.WaitAll(tasks, 30000);
        }

        public string url { get; private set; }
        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// Progress is only 0 until the request finishes and 1 after it, where Unity reports the
        /// fraction downloaded so far.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get; private set; }
        public byte[] bytes { get { return body ?? new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();
        /// <summary>
        /// Each read gives a fresh 2x2 texture, and audioClip and assetBundle give fresh objects,
        /// none built from the downloaded bytes, where Unity decodes them from the response.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(2, 2); } }
        public AudioClip audioClip { get { return new AudioClip(); } }
        public AssetBundle assetBundle { get { return new AssetBundle(); } }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }

        /// <summary>Maps a host of the code's URLs to the one the host's table names.</summary>
        public static string Resolve(string url)
        {
            Uri uri;
            string target;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !Engine.Hosts.TryGetValue(uri.Host, out target)) return url;
            return "http://" + target + uri.PathAndQuery;
        }

        void Fetch(string address, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (address.StartsWith("file://"))
                {
                    body = System.IO.File.ReadAllBytes(new Uri(address).LocalPath);
                    return;
                }
                HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, Resolve(address));
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                if (headers != null)
                    foreach (var h in headers)
                        if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                        {
                            request.Content.Headers.Remove(h.Key);
                            request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                using (HttpResponseMessage response = client.SendAsync(request).Result)
                {
                    body = response.Content.ReadAsByteArrayAsync().Result;
                    responseHeaders = response.Headers.Concat(response.Content.Headers).ToDictionary(h => h.Key.ToUpperInvariant(), h => string.Join(",", h.Value));
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = (e.InnerException ?? e).Message;
            }
        }

        /// <summary>
        /// Dispose does nothing here, so a running request still completes, where Unity's Dispose
        /// aborts an unfinished download.
        /// </summary>
        public void Dispose() { }
    }

    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public Dictionary<string, string> headers { get; } = new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)))); }
        }
    }
}
