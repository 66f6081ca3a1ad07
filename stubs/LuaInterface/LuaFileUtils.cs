// Replacement for ToLua's LuaInterface runtime (outside library): own code over KeraLua, written from the project's callers.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace LuaInterface
{
    /// <summary>
    /// Where Lua source comes from. With beZip the files are assets of the search bundles, named as
    /// ToLua names them: a file in the root ("Main.lua") is the asset "Main.lua" of bundle "lua", a
    /// file in folder "a/b" is in bundle "lua_a_b". Without beZip the files are read from the search
    /// folders on disk (by default Application.dataPath/Lua).
    /// </summary>
    public class LuaFileUtils
    {
        private static LuaFileUtils s_Instance;

        private readonly Dictionary<string, AssetBundle> m_ZipMap = new Dictionary<string, AssetBundle>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> m_SearchPaths = new List<string>();

        public bool beZip = false;

        public static LuaFileUtils Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new LuaFileUtils();
                }
                return s_Instance;
            }
            set
            {
                s_Instance = value;
            }
        }

        public void AddSearchBundle(string name, AssetBundle bundle)
        {
            m_ZipMap[name] = bundle;
        }

        /// <summary>The bytes of a Lua file ("Main", "Main.lua" or "a/b/c"), or null when it is not found.</summary>
        internal byte[] ReadFile(string fileName)
        {
            fileName = fileName.Replace('\\', '/');
            if (!fileName.EndsWith(".lua", StringComparison.Ordinal))
            {
                fileName += ".lua";
            }
            return beZip ? ReadZipFile(fileName) : ReadDiskFile(fileName);
        }

        private byte[] ReadZipFile(string fileName)
        {
            string zipName = "lua";
            int pos = fileName.LastIndexOf('/');
            if (pos > 0)
            {
                zipName += "_" + fileName.Substring(0, pos).ToLowerInvariant().Replace('/', '_');
                fileName = fileName.Substring(pos + 1);
            }
            AssetBundle bundle;
            if (!m_ZipMap.TryGetValue(zipName, out bundle) || bundle == null)
            {
                return null;
            }
            TextAsset text = bundle.LoadAsset<TextAsset>(fileName);
            return text != null ? text.bytes : null;
        }

        private byte[] ReadDiskFile(string fileName)
        {
            if (Path.IsPathRooted(fileName))
            {
                return File.Exists(fileName) ? File.ReadAllBytes(fileName) : null;
            }
            if (m_SearchPaths.Count == 0)
            {
                m_SearchPaths.Add(Path.Combine(Application.dataPath, "Lua"));
            }
            foreach (string dir in m_SearchPaths)
            {
                string full = Path.Combine(dir, fileName);
                if (File.Exists(full))
                {
                    return File.ReadAllBytes(full);
                }
            }
            return null;
        }
    }
}
