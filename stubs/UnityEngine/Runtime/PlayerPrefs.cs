// Stand-in for Unity's UnityEngine.PlayerPrefs (host engine API): plain state, nothing is simulated. Own code.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Values by key; a read of a missing key or of another type gives the default.</summary>
    public class PlayerPrefs
    {
        private static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

        private static T Get<T>(string key, T defaultValue)
        {
            lock (s_Values)
            {
                object v;
                if (key != null && s_Values.TryGetValue(key, out v) && v is T)
                {
                    return (T)v;
                }
                return defaultValue;
            }
        }

        public static int GetInt(string key)
        {
            return Get(key, 0);
        }
    }
}
