// Stand-in for the Unity engine's web requests (UnityEngine.Networking): UnityWebRequest sends through .NET's
// HttpClient, only to the host the settings point at ($PLANET_SERVER_HOST, else 127.0.0.1, as the game's
// Constants.ServerHost); any other host and file: URLs fail as unreachable. The request's operation is done once
// the answer has arrived.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private const string kHttpVerbGET = "GET";

        private static readonly HttpClient s_Client = new HttpClient {Timeout = Timeout.InfiniteTimeSpan};

        private static readonly string s_ServerHost = Environment.GetEnvironmentVariable("PLANET_SERVER_HOST") ?? "127.0.0.1";

        private Dictionary<string, string> m_ResponseHeaders;
        private UnityWebRequestAsyncOperation m_Operation;
        private CancellationTokenSource m_Cancel;

        internal UnityWebRequest(string url, string method, DownloadHandler downloadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer());

        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? string.Empty).Replace("%20", "+");

        private string url { get; }

        private string method { get; }

        // Seconds; 0 waits as long as it takes.
        public int timeout { get; set; }

        public DownloadHandler downloadHandler { get; set; }

        private long responseCode { get; set; }

        // Null on success; the failure otherwise (an HTTP status of 400 and up counts as one).
        public string error { get; private set; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Operation != null)
                throw new InvalidOperationException("UnityWebRequest has already been sent; its request can't be sent again.");
            m_Operation = new UnityWebRequestAsyncOperation();
            m_Cancel = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource();
            Task.Run(Send);
            return m_Operation;
        }

        private async Task Send()
        {
            try {
                var uri = new Uri(url);
                if (uri.IsFile || !string.Equals(uri.Host.Trim('[', ']'), s_ServerHost.Trim('[', ']'), StringComparison.OrdinalIgnoreCase)) {
                    error = "Cannot connect to destination host";
                    return;
                }
                using (var request = new HttpRequestMessage(new HttpMethod(method), uri))
                using (var response = await s_Client.SendAsync(request, m_Cancel.Token)) {
                    responseCode = (long) response.StatusCode;
                    m_ResponseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    foreach (var header in response.Headers.Concat(response.Content.Headers))
                        m_ResponseHeaders[header.Key] = string.Join(", ", header.Value);
                    var body = await response.Content.ReadAsByteArrayAsync(m_Cancel.Token);
                    downloadHandler?.Receive(body);
                    if (responseCode >= 400)
                        error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                }
            }
            catch (OperationCanceledException) {
                error = "Request timeout";
            }
            catch (HttpRequestException e) {
                error = "Cannot connect to destination host: " + e.Message;
            }
            catch (Exception e) {
                error = e.Message;
            }
            finally {
                m_Operation.MarkDone();
            }
        }

        public Dictionary<string, string> GetResponseHeaders() => m_ResponseHeaders;

        /// <summary>
        /// Only the cancellation source is disposed here; Unity's Dispose also aborts a running
        /// request and by default disposes the download handler.
        /// </summary>
        public void Dispose()
        {
            m_Cancel?.Dispose();
            m_Cancel = null;
        }
    }

    public sealed class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation()
        {
        }
    }

    public abstract class DownloadHandler
    {
        private byte[] m_Data;

        public byte[] data => m_Data;

        public string text => m_Data == null ? null : System.Text.Encoding.UTF8.GetString(m_Data);

        internal virtual void Receive(byte[] bytes) => m_Data = bytes;
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        private Texture2D m_Texture;

        // Decoded on first use (on the main thread, as textures belong to it); null if the data isn't an image.
        public Texture2D texture
        {
            get
            {
                if (m_Texture == null && data != null) {
                    var decoded = new Texture2D(2, 2);
                    if (decoded.LoadImage(data))
                        m_Texture = decoded;
                }
                return m_Texture;
            }
        }

        public static Texture2D GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerTexture)?.texture;
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) =>
            new UnityWebRequest(uri, "GET", new DownloadHandlerTexture());
    }
}
