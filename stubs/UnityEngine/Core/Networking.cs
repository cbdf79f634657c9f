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
        /// <summary>
        /// Always decodes as UTF-8. Unity's handler uses the charset named in the response's
        /// Content-Type header when there is one.
        /// </summary>
        public string text => m_Data.Length == 0 ? "" : Encoding.UTF8.GetString(m_Data);
        public bool isDone => m_Done;
        public void Dispose() { }
    }
    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public class UploadHandler : IDisposable
    {
        internal byte[] m_Data;
        internal UploadHandler(byte[] data) { m_Data = data; }
        public byte[] data => m_Data;
        public string contentType { get; set; }
        public void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// This stub has no DataProcessingError member, which Unity's Result enum has, so no result
        /// here reports a failure of the download handler.
        /// </summary>
        public enum Result { InProgress = 0, Success = 1, ConnectionError = 2, ProtocolError = 3 }
        public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST";

        static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler { ConnectTimeout = TimeSpan.FromSeconds(10) }) { Timeout = Timeout.InfiniteTimeSpan };
        readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        string m_Method = kHttpVerbGET;
        bool m_Sent;
        CancellationTokenSource m_Cancel;

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), null);
            if (formData != null)
            {
                r.uploadHandler = new UploadHandler(formData.data) { contentType = "application/x-www-form-urlencoded" };
                foreach (var h in formData.headers) r.SetRequestHeader(h.Key, h.Value);
            }
            return r;
        }

        public string url { get; set; }
        public string method
        {
            get => m_Method;
            // Changing the method after sending only logs an error in this stub, while Unity
            // throws InvalidOperationException.
            set { if (!m_Sent) m_Method = value.ToUpperInvariant(); else Debug.LogError("UnityWebRequest has already been sent and its method cannot be altered"); }
        }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public string error { get; private set; }
        public Result result { get; private set; }
        public bool isDone { get; private set; }
        public bool isModifiable => !m_Sent;
        public bool isNetworkError => result == Result.ConnectionError;

        public void SetRequestHeader(string name, string value) => m_Headers[name] = value;

        [Obsolete("Use SendWebRequest.")]
        public AsyncOperation Send() => SendWebRequest();

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            if (m_Sent) { Debug.LogError("UnityWebRequest has already been sent; cannot begin sending the request again"); op.Finish(); return op; }
            m_Sent = true;
            result = Result.InProgress;
            m_Cancel = new CancellationTokenSource();
            Task<(long, byte[], Result, string)> task = Run(m_Cancel.Token);
            Engine.Poll(() =>
            {
                if (!task.IsCompleted) return false;
                if (!isDone) Complete(task.Result);
                op.Finish();
                return true;
            });
            return op;
        }

        async Task<(long, byte[], Result, string)> Run(CancellationToken ct)
        {
            try
            {
                if (!Uri.TryCreate(url?.Trim(), UriKind.Absolute, out Uri u) || (u.Scheme != "http" && u.Scheme != "https"))
                    return (0, null, Result.ConnectionError, "Cannot resolve destination host");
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
                    long code = (long)resp.StatusCode;
                    if (code >= 400)
                        return (code, body, Result.ProtocolError, "HTTP/1.1 " + code + " " + resp.ReasonPhrase);
                    return (code, body, Result.Success, null);
                }
            }
            catch (OperationCanceledException)
            {
                return (0, null, Result.ConnectionError, m_Aborted ? "Request aborted" : "Request timeout");
            }
            catch (HttpRequestException e)
            {
                bool dns = e.InnerException is System.Net.Sockets.SocketException se && se.SocketErrorCode == System.Net.Sockets.SocketError.HostNotFound;
                return (0, null, Result.ConnectionError, dns ? "Cannot resolve destination host" : "Cannot connect to destination host");
            }
            catch (Exception)
            {
                return (0, null, Result.ConnectionError, "Cannot connect to destination host");
            }
        }

        bool m_Aborted;
        void Complete((long code, byte[] body, Result result, string error) r)
        {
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
        /// <summary>
        /// The bundle holds nothing in this stub: mainAsset and both LoadAsset overloads give null
        /// and Unload does nothing. Unity returns the assets stored in a loaded bundle.
        /// </summary>
        public Object mainAsset => null;
        public Object LoadAsset(string name) => null;
        public Object LoadAsset(string name, Type type) => null;
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public static class Caching
    {
        public static bool ready => true;
        public static long maximumAvailableDiskSpace { get; set; } = long.MaxValue;
        public static int expirationDelay { get; set; } = 12960000;
        public static long spaceFree => maximumAvailableDiskSpace;
        public static long spaceOccupied => 0;
        /// <summary>
        /// Nothing is ever cached here: IsVersionCached is always false and spaceOccupied is 0,
        /// where Unity reports its real cache.
        /// </summary>
        public static bool IsVersionCached(string url, int version) => false;
    }

    [Obsolete("Use UnityWebRequest.")]
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest m_Request;
        WWW(UnityWebRequest request) { m_Request = request; m_Request.SendWebRequest(); }

        // the download is real; a bundle of this player never comes from it, so assetBundle stays null
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(UnityWebRequest.Get(url));
        public bool isDone => m_Request.isDone;
        public override bool keepWaiting => !m_Request.isDone;
        /// <summary>
        /// Only 0 or 1, unlike Unity, which reports the fraction downloaded so far.
        /// </summary>
        public float progress => m_Request.isDone ? 1f : 0f;
        /// <summary>
        /// Once the request is done, error is never null here, even after a successful download,
        /// because no bundle can load; in Unity a successful load leaves it null.
        /// </summary>
        public string error => !m_Request.isDone ? null : m_Request.error ?? "The AssetBundle can't be loaded: its data is not a bundle of this player.";
        public AssetBundle assetBundle => null;
        public void Dispose() => m_Request.Dispose();

        // space as '+', reserved and non-ASCII bytes as lowercase %xx
        public static string EscapeURL(string s)
        {
            if (s == null) return null;
            const string forbidden = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";
            var sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                if (b == (byte)' ') sb.Append('+');
                else if (b < 32 || b > 126 || forbidden.IndexOf((char)b) >= 0) sb.Append('%').Append(b.ToString("x2"));
                else sb.Append((char)b);
            }
            return sb.ToString();
        }
    }
}
