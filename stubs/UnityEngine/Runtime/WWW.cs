// Stand-in for Unity's UnityEngine.WWW and WWWForm (host engine API): plain state, nothing is simulated. Own code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    /// <summary>A form body: fields and files encoded as multipart/form-data.</summary>
    public class WWWForm
    {
        private readonly List<KeyValuePair<string, byte[]>> m_Fields = new List<KeyValuePair<string, byte[]>>();
        private readonly List<string> m_FileNames = new List<string>();
        private readonly List<string> m_Types = new List<string>();
        private readonly string m_Boundary = "stand-in-" + Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value)
        {
            AddField(fieldName, value, Encoding.UTF8);
        }

        public void AddField(string fieldName, string value, Encoding e)
        {
            Add(fieldName, e.GetBytes(value ?? string.Empty), null, "text/plain; charset=\"" + e.WebName + "\"");
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        public void AddBinaryData(string fieldName, byte[] contents)
        {
            AddBinaryData(fieldName, contents, null, null);
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            AddBinaryData(fieldName, contents, fileName, null);
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            Add(fieldName, contents ?? new byte[0], fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream");
        }

        private void Add(string name, byte[] data, string fileName, string type)
        {
            m_Fields.Add(new KeyValuePair<string, byte[]>(name, data));
            m_FileNames.Add(fileName);
            m_Types.Add(type);
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = "multipart/form-data; boundary=\"" + m_Boundary + "\"";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                MemoryStream ms = new MemoryStream();
                for (int i = 0; i < m_Fields.Count; i++)
                {
                    StringBuilder head = new StringBuilder();
                    head.Append("--").Append(m_Boundary).Append("\r\n");
                    head.Append("Content-Disposition: form-data; name=\"").Append(m_Fields[i].Key).Append('"');
                    if (m_FileNames[i] != null)
                    {
                        head.Append("; filename=\"").Append(m_FileNames[i]).Append('"');
                    }
                    head.Append("\r\nContent-Type: ").Append(m_Types[i]).Append("\r\n\r\n");
                    byte[] h = Encoding.UTF8.GetBytes(head.ToString());
                    ms.Write(h, 0, h.Length);
                    ms.Write(m_Fields[i].Value, 0, m_Fields[i].Value.Length);
                    ms.Write(new byte[] { 13, 10 }, 0, 2);
                }
                byte[] end = Encoding.UTF8.GetBytes("--" + m_Boundary + "--\r\n");
                ms.Write(end, 0, end.Length);
                return ms.ToArray();
            }
        }
    }

    /// <summary>
    /// Loads a URL in its constructor and is done at once. http/https: a real GET (or POST when there is post
    /// data) with the given headers; a status outside 2xx sets error ("404 Not Found") and keeps the body.
    /// file://: the file's bytes (a folder "X.bundle" opens as an asset bundle). Failures set error.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        private readonly string m_Url;
        private byte[] m_Bytes = new byte[0];
        private string m_Error;
        private string m_LocalPath;
        private readonly Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private Texture2D m_Texture;
        private AssetBundle m_Bundle;

        public WWW(string url) : this(url, (byte[])null, null)
        {
        }

        public WWW(string url, byte[] postData) : this(url, postData, null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers)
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

        public string url
        {
            get { return m_Url; }
        }

        public bool isDone
        {
            get { return true; }
        }

        public float progress
        {
            get { return 1f; }
        }

        public float uploadProgress
        {
            get { return 1f; }
        }

        public int bytesDownloaded
        {
            get { return m_Bytes.Length; }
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

        public Dictionary<string, string> responseHeaders
        {
            get { return new Dictionary<string, string>(m_ResponseHeaders); }
        }

        /// <summary>The body decoded as an image (a blank 2x2 texture when it is not one).</summary>
        public Texture2D texture
        {
            get
            {
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(2, 2);
                    if (m_Bytes.Length > 0)
                    {
                        m_Texture.LoadImage(m_Bytes);
                    }
                }
                return m_Texture;
            }
        }

        public Texture2D textureNonReadable
        {
            get { return texture; }
        }

        public void LoadImageIntoTexture(Texture2D tex)
        {
            if (tex != null && m_Bytes.Length > 0)
            {
                tex.LoadImage(m_Bytes);
            }
        }

        /// <summary>A file:// URL of a bundle folder opens it as an asset bundle; anything else gives null.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (m_Bundle == null && m_LocalPath != null && Directory.Exists(m_LocalPath))
                {
                    m_Bundle = AssetBundle.LoadFromFile(m_LocalPath);
                }
                return m_Bundle;
            }
        }

        public static string EscapeURL(string s)
        {
            return s == null ? null : Uri.EscapeDataString(s);
        }

        public static string UnEscapeURL(string s)
        {
            return s == null ? null : Uri.UnescapeDataString(s.Replace('+', ' '));
        }

        public void Dispose()
        {
        }
    }
}
