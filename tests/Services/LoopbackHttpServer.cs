/*
 * Runs an HttpListener on a free loopback port and serves it from one background thread. That
 * thread reads each request's path and UTF-8 body, records the pair in Requests under a lock on
 * the list, and writes back whatever text the answer function returns for that pair. Dispose stops
 * and closes the listener. The blocked GetContext call then fails, and the empty catch ends the
 * loop quietly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests.Services
{
    /// <summary>
    /// A small sign-in server on 127.0.0.1 for the tests: answers each POST through the given function (path, body)
    /// and keeps the requests. It stops on Dispose, or by itself after 30 seconds.
    /// </summary>
    internal sealed class LoopbackHttpServer : IDisposable
    {
        private readonly HttpListener m_Listener = new HttpListener();
        private readonly Func<string, string, string> m_Answer;
        private readonly Timer m_Stop;
        /// <summary>
        /// Each entry is (absolute path, body) in arrival order. Serve adds to the list while
        /// holding a lock on the list itself.
        /// </summary>
        public readonly List<KeyValuePair<string, string>> Requests = new List<KeyValuePair<string, string>>();
        public readonly int Port;

        public LoopbackHttpServer(Func<string, string, string> answer)
        {
            m_Answer = answer;
            // Binding port 0 makes the system pick a free port. The probe is stopped again so the
            // HttpListener can claim that same port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            m_Listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            m_Listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            // A due time of 30000 ms with an infinite period fires the timer only once.
            m_Stop = new Timer(_ => Dispose(), null, 30000, Timeout.Infinite);
        }

        private void Serve()
        {
            try
            {
                while (m_Listener.IsListening)
                {
                    HttpListenerContext ctx = m_Listener.GetContext();
                    // The body is read before the pair is recorded, so an entry always holds the
                    // full body.
                    string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    string path = ctx.Request.Url.AbsolutePath;
                    lock (Requests)
                    {
                        Requests.Add(new KeyValuePair<string, string>(path, body));
                    }
                    byte[] answer = Encoding.UTF8.GetBytes(m_Answer(path, body));
                    ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                    ctx.Response.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            m_Stop.Dispose();
            // Dispose can run twice, once from the test and once from the timer, so Stop is
            // skipped when the listener has already stopped.
            if (m_Listener.IsListening)
            {
                m_Listener.Stop();
            }
            m_Listener.Close();
        }
    }
}
