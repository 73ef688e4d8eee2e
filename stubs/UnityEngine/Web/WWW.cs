// Engine stand-in: WWW (real HTTP through HttpClient, to this machine only), WWWForm and AssetBundle (assets in the Resources JSON form).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>A web request; a coroutine that yields it waits until it is done. A request is done at the
    /// next frame, which waits for its answer, so runs repeat exactly. Only this machine is reached: a request
    /// to another host goes to the host's web server (EngineHost.WebServer) when the device is online, and
    /// fails as an unknown host otherwise.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };

        /// <summary>"127.0.0.1:PORT", where the requests to other hosts go; null when none answers them.</summary>
        internal static string webServer;

        readonly string url;
        readonly Task<KeyValuePair<byte[], string>> request;
        readonly int frame = Time.frameCount;
        bool done;
        byte[] data;
        string failure;
        AssetBundle bundle;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, WWWForm form) : this(url, new byte[0], form.headers) { }

        /// <summary>A GET, or a POST of the data when there is some.</summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, Send(url, postData, headers)) { }

        WWW(string url, Task<KeyValuePair<byte[], string>> request)
        {
            this.url = url;
            this.request = request;
        }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return LoadFromCacheOrDownload(url, version, 0); }

        /// <summary>A bundle kept in the device's cache (the Cache folder of the save folder) for that URL and version
        /// is read from there; else it is downloaded and kept. A crc other than 0 must be the data's CRC-32.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
        {
            string name = Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(Encoding.UTF8.GetBytes(url))).Substring(0, 16);
            string file = Path.Combine(Application.persistentDataPath, "Cache", name + "_" + version);
            Task<KeyValuePair<byte[], string>> request = File.Exists(file)
                ? Task.FromResult(new KeyValuePair<byte[], string>(File.ReadAllBytes(file), null))
                : Send(url, null, null).ContinueWith(t =>
                {
                    if (t.Result.Value != null) return t.Result;
                    if (crc != 0 && Crc32(t.Result.Key) != crc) return new KeyValuePair<byte[], string>(null, "CRC Mismatch");
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.WriteAllBytes(file, t.Result.Key);
                    return t.Result;
                });
            return new WWW(url, request);
        }

        static async Task<KeyValuePair<byte[], string>> Send(string url, byte[] postData, Dictionary<string, string> headers)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
                return new KeyValuePair<byte[], string>(null, "<url> malformed");
            if (!uri.IsLoopback)
            {
                if (!Application.online || webServer == null) return new KeyValuePair<byte[], string>(null, "Cannot resolve destination host");
                uri = new Uri("http://" + webServer + uri.PathAndQuery);
            }
            var message = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
            if (postData != null) message.Content = new ByteArrayContent(postData);
            foreach (var header in headers ?? new Dictionary<string, string>())
            {
                if (header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) message.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
                else message.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(message).ConfigureAwait(false))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    return new KeyValuePair<byte[], string>(body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
                }
            }
            catch (HttpRequestException) { return new KeyValuePair<byte[], string>(null, "Cannot connect to destination host"); }
            catch (TaskCanceledException) { return new KeyValuePair<byte[], string>(null, "Request timeout"); }
        }

        static uint Crc32(byte[] bytes)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in bytes)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            return ~crc;
        }

        /// <summary>From the frame after the request, the answer (waited for, if need be).</summary>
        public bool isDone
        {
            get
            {
                if (!done && Time.frameCount > frame)
                {
                    data = request.Result.Key;
                    failure = request.Result.Value;
                    done = true;
                }
                return done;
            }
        }

        /// <summary>Null when the request succeeded, else what went wrong (as "404 Not Found").</summary>
        public string error { get { return isDone ? failure : null; } }

        public byte[] bytes { get { return isDone && data != null ? data : new byte[0]; } }

        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        /// <summary>The bundle the answer holds; null when the request failed.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && isDone && failure == null && data != null) bundle = new AssetBundle(text, url);
                return bundle;
            }
        }

        public override bool keepWaiting { get { return !isDone; } }

        /// <summary>Lets go of the answer's data; a bundle made from it stays.</summary>
        public void Dispose() { data = null; }
    }

    public class WWWForm
    {
        /// <summary>The headers the form is sent with: a fresh dictionary each time, holding its content type.</summary>
        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }

        /// <summary>The form's encoded fields: none, as no field is ever added.</summary>
        public byte[] data { get { return new byte[0]; } }
    }

    /// <summary>A downloaded bundle: a JSON object whose each property is an asset named after it, in the Resources form.</summary>
    public class AssetBundle : Object
    {
        readonly List<Object> assets = new List<Object>();

        internal AssetBundle(string json, string name)
        {
            this.name = name;
            using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
                foreach (JsonProperty asset in doc.RootElement.EnumerateObject())
                    assets.Add(new AssetReader(asset.Name, false).Read(asset.Value.Clone()));
        }

        public T[] LoadAllAssets<T>() where T : Object
        {
            return assets.Select(a => Resources.Pick(a, typeof(T))).Where(a => a != null).Cast<T>().ToArray();
        }
    }
}
