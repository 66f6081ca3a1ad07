// Stand-in for Unity's UnityEngine.PlayerPrefs (host engine API): plain state, nothing is simulated. Own code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class PlayerPrefsException : System.Exception
    {
        public PlayerPrefsException(string error) : base(error)
        {
        }
    }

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

        private static void Set(string key, object value)
        {
            lock (s_Values)
            {
                s_Values[key ?? string.Empty] = value;
            }
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static int GetInt(string key)
        {
            return Get(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Get(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static float GetFloat(string key)
        {
            return Get(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Get(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? string.Empty);
        }

        public static string GetString(string key)
        {
            return Get(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            return Get(key, defaultValue);
        }

        public static bool HasKey(string key)
        {
            lock (s_Values)
            {
                return key != null && s_Values.ContainsKey(key);
            }
        }

        public static void DeleteKey(string key)
        {
            lock (s_Values)
            {
                if (key != null)
                {
                    s_Values.Remove(key);
                }
            }
        }

        public static void DeleteAll()
        {
            lock (s_Values)
            {
                s_Values.Clear();
            }
        }

        public static void Save()
        {
        }
    }
}
