// Engine stand-in: WWW, WWWForm and AssetBundle; the HTTP and bundle loading come with the web issues.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A web request; a coroutine that yields it waits until it is done.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url) { throw new NotImplementedException(); }

        public WWW(string url, WWWForm form) { throw new NotImplementedException(); }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) { throw new NotImplementedException(); }

        public static WWW LoadFromCacheOrDownload(string url, int version) { throw new NotImplementedException(); }

        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { throw new NotImplementedException(); }

        public bool isDone { get; internal set; }

        /// <summary>Null when the request succeeded, else what went wrong.</summary>
        public string error { get; internal set; }

        public string text { get; internal set; }

        public override bool keepWaiting { get { return !isDone; } }

        public void Dispose() { throw new NotImplementedException(); }
    }

    public class WWWForm
    {
        /// <summary>The headers the form is sent with: a fresh dictionary each time, holding its content type.</summary>
        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }
    }

    public class AssetBundle : Object
    {
        public T[] LoadAllAssets<T>() where T : Object { throw new NotImplementedException(); }
    }
}
