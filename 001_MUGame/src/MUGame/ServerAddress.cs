using System;

namespace MUGame
{
    /// <summary>
    /// Where the login servers are reached. The code's addresses are the real deployment's; the environment
    /// variable MU_SERVER_HOST (host[:port]), when set, sends the requests to that host instead, over plain http,
    /// with the same path and query (e.g. MU_SERVER_HOST=127.0.0.1:8080 for a local test server).
    /// </summary>
    public static class ServerAddress
    {
        public const string HOST_VARIABLE = "MU_SERVER_HOST";

        public static string Resolve(string url)
        {
            string host = Environment.GetEnvironmentVariable(HOST_VARIABLE);
            if (string.IsNullOrEmpty(host))
            {
                return url;
            }
            return "http://" + host + new Uri(url).PathAndQuery;
        }
    }
}
