// Stand-in for Unity's UnityEngine.WWW and WWWForm (host engine API): real requests over HTTP(S) and reads of file:// URLs. Own code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Loads a URL in its constructor and is done at once. http/https: a real GET (or POST when there is post
    /// data) with the given headers; a status outside 2xx sets error ("404 Not Found") and keeps the body.
    /// file://: the file's bytes (a folder "X.bundle" opens as an asset bundle). Failures set error.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        /// <summary>
        /// Every request here gives up after 30 seconds, and the resulting exception message ends
        /// up in error; Unity's WWW sets no timeout of its own.
        /// </summary>
        private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        private readonly string m_Url;
        private byte[] m_Bytes = new byte[0];
        private string m_Error;
        private string m_LocalPath;
        private readonly Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public WWW(string url) : this(url, (byte[])null, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Url = url;
            try
            {
                Load(postData, headers);
            }
            catch (Exception e)
            {
                m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
        }

        private void Load(byte[] postData, Dictionary<string, string> headers)
        {
            Uri uri;
            if (string.IsNullOrEmpty(m_Url) || !Uri.TryCreate(m_Url, UriKind.Absolute, out uri))
            {
                m_Error = "<url> malformed";
                return;
            }
            if (uri.Scheme == Uri.UriSchemeFile)
            {
                m_LocalPath = uri.LocalPath;
                if (File.Exists(m_LocalPath))
                {
                    m_Bytes = File.ReadAllBytes(m_LocalPath);
                }
                else if (!Directory.Exists(m_LocalPath))
                {
                    m_Error = "Couldn't open file " + m_LocalPath;
                }
                return;
            }
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
            {
                m_Error = "Unsupported protocol: " + uri.Scheme;
                return;
            }
            HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (request.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                    {
                        request.Content.Headers.Remove(h.Key);
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    else
                    {
                        request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
            }
            using (HttpResponseMessage response = s_Client.Send(request))
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    response.Content.ReadAsStream().CopyTo(ms);
                    m_Bytes = ms.ToArray();
                }
                m_ResponseHeaders["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers)
                {
                    m_ResponseHeaders[h.Key] = string.Join(", ", h.Value);
                }
                foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers)
                {
                    m_ResponseHeaders[h.Key] = string.Join(", ", h.Value);
                }
                if (!response.IsSuccessStatusCode)
                {
                    m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
        }

        public override bool keepWaiting
        {
            get { return false; }
        }

        public bool isDone
        {
            get { return true; }
        }

        /// <summary>Null when the request succeeded.</summary>
        public string error
        {
            get { return m_Error; }
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        /// <summary>The body as UTF-8 text (without a byte-order mark).</summary>
        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }

        /// <summary>
        /// Does nothing, as the load has already finished in the constructor; Unity's Dispose
        /// aborts a download that is still running and frees it.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
