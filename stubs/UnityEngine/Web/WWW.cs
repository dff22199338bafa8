// Stand-in for Unity's WWW: real HTTP through HttpClient on a worker thread, polled by isDone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Sends a GET (no post data) or a POST (with post data) when created; the transfer runs on a
    /// worker thread and the results read as empty until isDone. Response header names are upper
    /// case, and "STATUS" holds the status line (e.g. "HTTP/1.1 200 OK"). error stays null unless
    /// the transfer failed or the server answered 400 or more (e.g. "404 Not Found"). The setting
    /// LOTTO_HOSTS ("host=address,host=address", e.g. "promo.example=127.0.0.1:8080") points a
    /// host the game names at another address, reached over plain HTTP, as a hosts file would.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        /// <summary>
        /// The constructor builds the request, redirecting hosts through the environment mapping,
        /// and starts Transfer on the thread pool. Transfer fills in the body, headers and error,
        /// and sets m_IsDone last in its finally block, so the getters read those results only once
        /// that flag is set.
        /// </summary>
        private static readonly HttpClient sz_Client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

        private readonly string m_Url;
        private readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        private readonly object m_Lock = new object();
        private volatile bool m_IsDone;
        private volatile bool m_IsUploaded;
        private long m_Received;
        private long m_Expected = -1;
        private byte[] m_Bytes;
        private string m_Error;
        private Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();
        private AssetBundle m_AssetBundle;

        public WWW(string _url, byte[] _postData, Dictionary<string, string> _headers)
        {
            m_Url = _url;
            HttpRequestMessage request = BuildRequest(_url, _postData, _headers);
            Task.Run(() => Transfer(request));
        }

        public bool isDone
        {
            get { return m_IsDone; }
        }

        public override bool keepWaiting
        {
            get { return !m_IsDone; }
        }

        /// <summary>
        /// This stub stores the value but the transfer never uses it.
        /// </summary>
        public ThreadPriority threadPriority { get; set; }

        public float progress
        {
            get
            {
                if (m_IsDone)
                {
                    return 1f;
                }
                lock (m_Lock)
                {
                    return m_Expected > 0 ? Math.Min(1f, (float)m_Received / m_Expected) : 0f;
                }
            }
        }

        public float uploadProgress
        {
            get { return m_IsDone || m_IsUploaded ? 1f : 0f; }
        }

        public string error
        {
            get { return m_IsDone ? m_Error : null; }
        }

        public byte[] bytes
        {
            get { return m_IsDone && m_Bytes != null ? m_Bytes : new byte[0]; }
        }

        public int size
        {
            get { return bytes.Length; }
        }

        public string text
        {
            get
            {
                byte[] data = bytes;
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }

        public Dictionary<string, string> responseHeaders
        {
            get { return m_IsDone ? m_ResponseHeaders : new Dictionary<string, string>(); }
        }

        /// <summary>
        /// A new texture each time, sized from the downloaded PNG/JPEG header.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                var result = new Texture2D(2, 2);
                result.LoadImage(bytes);
                return result;
            }
        }

        public Texture2D textureNonReadable
        {
            get { return texture; }
        }

        public AudioClip audioClip
        {
            get { return GetAudioClip(true); }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (m_AssetBundle == null && m_IsDone && m_Error == null)
                {
                    m_AssetBundle = AssetBundle.LoadFromMemory(bytes);
                }
                return m_AssetBundle;
            }
        }

        public void LoadImageIntoTexture(Texture2D _tex)
        {
            _tex.LoadImage(bytes);
        }

        public AudioClip GetAudioClip(bool _threeD)
        {
            return GetAudioClip(_threeD, false, AudioType.UNKNOWN);
        }

        public AudioClip GetAudioClip(bool _threeD, bool _stream)
        {
            return GetAudioClip(_threeD, _stream, AudioType.UNKNOWN);
        }

        public AudioClip GetAudioClip(bool _threeD, bool _stream, AudioType _audioType)
        {
            // This stub gives an empty AudioClip named after the URL's file name and ignores all
            // three arguments, unlike Unity, which decodes the downloaded audio.
            return m_IsDone && m_Error == null ? new AudioClip(Path.GetFileNameWithoutExtension(new Uri(m_Url).AbsolutePath)) : null;
        }

        public AudioClip GetAudioClipCompressed()
        {
            return GetAudioClip(false);
        }

        public AudioClip GetAudioClipCompressed(bool _threeD)
        {
            return GetAudioClip(_threeD);
        }

        public AudioClip GetAudioClipCompressed(bool _threeD, AudioType _audioType)
        {
            return GetAudioClip(_threeD, false, _audioType);
        }

        public void Dispose()
        {
            m_Cancel.Cancel();
        }

        private static Uri MapHost(Uri _url)
        {
            foreach (string entry in (Environment.GetEnvironmentVariable("LOTTO_HOSTS") ?? string.Empty).Split(','))
            {
                int equals = entry.IndexOf('=');
                if (equals > 0 && string.Equals(entry.Substring(0, equals).Trim(), _url.Host, StringComparison.OrdinalIgnoreCase))
                {
                    return new Uri("http://" + entry.Substring(equals + 1).Trim() + _url.PathAndQuery);
                }
            }
            return _url;
        }

        private static HttpRequestMessage BuildRequest(string _url, byte[] _postData, Dictionary<string, string> _headers)
        {
            var request = new HttpRequestMessage(_postData == null ? HttpMethod.Get : HttpMethod.Post, MapHost(new Uri(_url)));
            if (_postData != null)
            {
                request.Content = new ByteArrayContent(_postData);
                request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/x-www-form-urlencoded");
            }
            if (_headers != null)
            {
                foreach (KeyValuePair<string, string> header in _headers)
                {
                    if (request.Content != null && header.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                    {
                        request.Content.Headers.Remove(header.Key);
                        request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                    else
                    {
                        request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }
            }
            return request;
        }

        private async Task Transfer(HttpRequestMessage _request)
        {
            try
            {
                using (HttpResponseMessage response = await sz_Client.SendAsync(_request, HttpCompletionOption.ResponseHeadersRead, m_Cancel.Token).ConfigureAwait(false))
                {
                    m_IsUploaded = true;
                    var headers = new Dictionary<string, string>();
                    headers["STATUS"] = "HTTP/" + response.Version.Major + "." + response.Version.Minor + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    AddHeaders(headers, response.Headers);
                    AddHeaders(headers, response.Content.Headers);
                    lock (m_Lock)
                    {
                        m_Expected = response.Content.Headers.ContentLength ?? -1;
                    }

                    using (Stream body = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    using (var data = new MemoryStream())
                    {
                        var buffer = new byte[16384];
                        int read;
                        while ((read = await body.ReadAsync(buffer, 0, buffer.Length, m_Cancel.Token).ConfigureAwait(false)) > 0)
                        {
                            data.Write(buffer, 0, read);
                            lock (m_Lock)
                            {
                                m_Received += read;
                            }
                        }
                        m_Bytes = data.ToArray();
                    }
                    m_ResponseHeaders = headers;
                    if ((int)response.StatusCode >= 400)
                    {
                        m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                Exception inner = e;
                while (inner.InnerException != null)
                {
                    inner = inner.InnerException;
                }
                m_Error = m_Cancel.IsCancellationRequested ? "Request aborted" : inner.Message;
            }
            finally
            {
                _request.Dispose();
                m_IsDone = true;
            }
        }

        private static void AddHeaders(Dictionary<string, string> _into, HttpHeaders _headers)
        {
            foreach (KeyValuePair<string, IEnumerable<string>> header in _headers)
            {
                _into[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
            }
        }
    }
}
