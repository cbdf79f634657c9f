// Stand-in of the Unity engine: UnityWebRequest, WWW, WWWForm (real HTTP through HttpClient, finished on the main thread).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.Networking;
#pragma warning disable CS0618

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] m_Data = new byte[0];
        internal bool m_Done;
        public byte[] data => m_Data;
        public string text => m_Data.Length == 0 ? "" : Encoding.UTF8.GetString(m_Data);
        public bool isDone => m_Done;
        public void Dispose() { }
    }
    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        public static string GetContent(UnityWebRequest www) => www.downloadHandler?.text;
    }

    public class UploadHandler : IDisposable
    {
        internal byte[] m_Data;
        public byte[] data => m_Data;
        public string contentType { get; set; }
        public void Dispose() { }
    }
    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { m_Data = data; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress = 0, Success = 1, ConnectionError = 2, ProtocolError = 3, DataProcessingError = 4 }
        public const string kHttpVerbGET = "GET", kHttpVerbHEAD = "HEAD", kHttpVerbPOST = "POST", kHttpVerbPUT = "PUT", kHttpVerbCREATE = "CREATE", kHttpVerbDELETE = "DELETE";

        static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler { ConnectTimeout = TimeSpan.FromSeconds(10) }) { Timeout = Timeout.InfiniteTimeSpan };
        readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        Dictionary<string, string> m_ResponseHeaders;
        string m_Method = kHttpVerbGET;
        bool m_Sent;
        CancellationTokenSource m_Cancel;

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(Uri uri) { url = uri.ToString(); }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        public static UnityWebRequest Delete(string uri) => new UnityWebRequest(uri, kHttpVerbDELETE);
        public static UnityWebRequest Head(string uri) => new UnityWebRequest(uri, kHttpVerbHEAD);
        public static UnityWebRequest Put(string uri, string bodyData) => Put(uri, Encoding.UTF8.GetBytes(bodyData));
        public static UnityWebRequest Put(string uri, byte[] bodyData) =>
            new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData) { contentType = "application/octet-stream" });
        public static UnityWebRequest Post(string uri, string postData)
        {
            var r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), null);
            if (!string.IsNullOrEmpty(postData))
                r.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(WWW.EscapeURL(postData))) { contentType = "application/x-www-form-urlencoded" };
            return r;
        }
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), null);
            if (formData != null)
            {
                r.uploadHandler = new UploadHandlerRaw(formData.data) { contentType = "application/x-www-form-urlencoded" };
                foreach (var h in formData.headers) r.SetRequestHeader(h.Key, h.Value);
            }
            return r;
        }
        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            var f = new WWWForm();
            foreach (var p in formFields) f.AddField(p.Key, p.Value);
            return Post(uri, f);
        }
        public static string EscapeURL(string s) => WWW.EscapeURL(s);
        public static string UnEscapeURL(string s) => WWW.UnEscapeURL(s);

        public string url { get; set; }
        public Uri uri { get => new Uri(url); set => url = value.ToString(); }
        public string method
        {
            get => m_Method;
            set { if (!m_Sent) m_Method = value.ToUpperInvariant(); else Debug.LogError("UnityWebRequest has already been sent and its method cannot be altered"); }
        }
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool chunkedTransfer { get; set; }
        public bool useHttpContinue { get; set; } = true;
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;
        public int redirectLimit { get; set; } = 32;
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public Result result { get; private set; }
        public bool isDone { get; private set; }
        public bool isModifiable => !m_Sent;
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;
        public float downloadProgress => isDone ? 1f : m_Sent ? 0f : -1f;
        public float uploadProgress => isDone ? 1f : m_Sent ? 0f : -1f;
        public ulong downloadedBytes => (ulong)(downloadHandler?.m_Data.Length ?? 0);

        public void SetRequestHeader(string name, string value) => m_Headers[name] = value;
        public string GetRequestHeader(string name) => m_Headers.TryGetValue(name, out var v) ? v : null;
        public string GetResponseHeader(string name)
        {
            if (m_ResponseHeaders == null) return null;
            foreach (var p in m_ResponseHeaders) if (string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)) return p.Value;
            return null;
        }
        public Dictionary<string, string> GetResponseHeaders() => m_ResponseHeaders;

        [Obsolete("Use SendWebRequest.")]
        public AsyncOperation Send() => SendWebRequest();

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            if (m_Sent) { Debug.LogError("UnityWebRequest has already been sent; cannot begin sending the request again"); op.Finish(); return op; }
            m_Sent = true;
            result = Result.InProgress;
            m_Cancel = new CancellationTokenSource();
            if (timeout > 0) m_Cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            Task<(long, byte[], Dictionary<string, string>, Result, string)> task = Run(m_Cancel.Token);
            Engine.Poll(() =>
            {
                if (!task.IsCompleted) return false;
                if (!isDone) Complete(task.Result);
                op.Finish();
                return true;
            });
            return op;
        }

        async Task<(long, byte[], Dictionary<string, string>, Result, string)> Run(CancellationToken ct)
        {
            try
            {
                if (!Uri.TryCreate(url?.Trim(), UriKind.Absolute, out Uri u) || (u.Scheme != "http" && u.Scheme != "https"))
                    return (0, null, null, Result.ConnectionError, "Cannot resolve destination host");
                var req = new HttpRequestMessage(new HttpMethod(m_Method), u);
                if (uploadHandler?.m_Data != null)
                {
                    req.Content = new ByteArrayContent(uploadHandler.m_Data);
                    if (uploadHandler.contentType != null) req.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
                }
                foreach (var h in m_Headers)
                    if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
                    {
                        req.Content.Headers.Remove(h.Key);
                        req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                using (var resp = await s_Client.SendAsync(req, ct).ConfigureAwait(false))
                {
                    byte[] body = await resp.Content.ReadAsByteArrayAsync(ct).ConfigureAwait(false);
                    var headers = new Dictionary<string, string>();
                    foreach (var h in resp.Headers) headers[h.Key] = string.Join(", ", h.Value);
                    foreach (var h in resp.Content.Headers) headers[h.Key] = string.Join(", ", h.Value);
                    long code = (long)resp.StatusCode;
                    if (code >= 400)
                        return (code, body, headers, Result.ProtocolError, "HTTP/1.1 " + code + " " + resp.ReasonPhrase);
                    return (code, body, headers, Result.Success, null);
                }
            }
            catch (OperationCanceledException)
            {
                return (0, null, null, Result.ConnectionError, m_Aborted ? "Request aborted" : "Request timeout");
            }
            catch (HttpRequestException e)
            {
                bool dns = e.InnerException is System.Net.Sockets.SocketException se && se.SocketErrorCode == System.Net.Sockets.SocketError.HostNotFound;
                return (0, null, null, Result.ConnectionError, dns ? "Cannot resolve destination host" : "Cannot connect to destination host");
            }
            catch (Exception)
            {
                return (0, null, null, Result.ConnectionError, "Cannot connect to destination host");
            }
        }

        bool m_Aborted;
        void Complete((long code, byte[] body, Dictionary<string, string> headers, Result result, string error) r)
        {
            responseCode = r.code;
            m_ResponseHeaders = r.headers;
            result = r.result;
            error = r.error;
            if (downloadHandler != null) { downloadHandler.m_Data = r.body ?? new byte[0]; downloadHandler.m_Done = true; }
            isDone = true;
        }

        public void Abort()
        {
            if (!m_Sent || isDone) return;
            m_Aborted = true;
            m_Cancel?.Cancel();
        }
        public void Dispose() { if (m_Sent && !isDone) Abort(); }
    }
}

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) =>
            AddField(fieldName, Convert.ToBase64String(contents));
        public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var f in m_Fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    public sealed class AssetBundle : Object
    {
        public Object mainAsset => null;
        public Object LoadAsset(string name) => null;
        public Object LoadAsset(string name, Type type) => null;
        public T LoadAsset<T>(string name) where T : Object => null;
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public static class Caching
    {
        public static bool ready => true;
        public static bool ClearCache() => true;
        public static long maximumAvailableDiskSpace { get; set; } = long.MaxValue;
        public static int expirationDelay { get; set; } = 12960000;
        public static long spaceFree => maximumAvailableDiskSpace;
        public static long spaceOccupied => 0;
        public static bool IsVersionCached(string url, int version) => false;
    }

    [Obsolete("Use UnityWebRequest.")]
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest m_Request;
        readonly bool m_Bundle;

        public WWW(string url) : this(UnityWebRequest.Get(url), false) { }
        public WWW(string url, WWWForm form) : this(UnityWebRequest.Post(url, form), false) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
            : this(new UnityWebRequest(url, postData == null ? "GET" : "POST", new DownloadHandlerBuffer(), postData == null ? null : new UploadHandlerRaw(postData)), false)
        {
            if (headers != null) foreach (var h in headers) m_Request.SetRequestHeader(h.Key, h.Value);
        }
        WWW(UnityWebRequest request, bool bundle)
        {
            m_Request = request;
            m_Bundle = bundle;
            m_Request.SendWebRequest();
        }
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(UnityWebRequest.Get(url), true);
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) => new WWW(UnityWebRequest.Get(url), true);

        public string url => m_Request.url;
        public bool isDone => m_Request.isDone;
        public override bool keepWaiting => !m_Request.isDone;
        public float progress => m_Request.isDone ? 1f : 0f;
        public string error => !m_Request.isDone ? null : m_Request.error ?? (m_Bundle ? "The AssetBundle can't be loaded: its data is not a bundle of this player." : null);
        public string text => m_Request.isDone ? m_Request.downloadHandler.text : "";
        public byte[] bytes => m_Request.isDone ? m_Request.downloadHandler.data : new byte[0];
        public int bytesDownloaded => bytes.Length;
        public Dictionary<string, string> responseHeaders => m_Request.GetResponseHeaders() ?? new Dictionary<string, string>();
        public AssetBundle assetBundle => null;
        public void Dispose() => m_Request.Dispose();

        // space as '+', reserved and non-ASCII bytes as lowercase %xx
        public static string EscapeURL(string s) => EscapeURL(s, Encoding.UTF8);
        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            const string forbidden = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";
            var sb = new StringBuilder();
            foreach (byte b in e.GetBytes(s))
            {
                if (b == (byte)' ') sb.Append('+');
                else if (b < 32 || b > 126 || forbidden.IndexOf((char)b) >= 0) sb.Append('%').Append(b.ToString("x2"));
                else sb.Append((char)b);
            }
            return sb.ToString();
        }
        public static string UnEscapeURL(string s) => s == null ? null : Uri.UnescapeDataString(s.Replace('+', ' '));
    }
}
