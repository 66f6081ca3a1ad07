// Stand-in for Unity's asset loading (host engine API): Resources, AssetBundle (a folder "X.bundle" under the path given),
// TextAsset with a file's bytes, blank placeholders named after the file for art, ScriptableObject, AsyncOperation. Own code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal AsyncOperation(bool done)
        {
            isDone = done;
        }

        public bool isDone { get; internal set; } = true;
    }

    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        public TextAsset() : this(new byte[0])
        {
        }

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(m_Bytes); }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = string.Empty;
            return so;
        }
    }

    internal static class Placeholder
    {
        internal static Object Make(string name, Type type)
        {
            if (type == null || type == typeof(Object))
            {
                type = typeof(GameObject);
            }
            Object result;
            if (type == typeof(GameObject))
            {
                result = new GameObject(name, true);
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(name, true);
                result = go.GetComponent(type) ?? go.AddComponent(type);
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                result = ScriptableObject.CreateInstance(type);
            }
            else if (type.IsAbstract)
            {
                return null;
            }
            else
            {
                result = (Object)Activator.CreateInstance(type, true);
            }
            result.name = name;
            return result;
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, AssetTypeAt(path));
        }

        // Unity returns the asset of whatever type sits at the path. The stand-in's Resources folder is
        // Application.dataPath/Resources: a file there named path plus an extension gives the type by that
        // extension; with no such file the placeholder stays a GameObject.
        private static Type AssetTypeAt(string path)
        {
            string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
            if (!Directory.Exists(dir))
            {
                return typeof(Object);
            }
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                switch (Path.GetExtension(file).ToLowerInvariant())
                {
                    case ".png":
                    case ".jpg":
                    case ".jpeg":
                    case ".tga":
                    case ".psd":
                        return typeof(Texture2D);
                    case ".mat":
                        return typeof(Material);
                    case ".prefab":
                        return typeof(GameObject);
                }
            }
            return typeof(Object);
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>
        /// Builds a placeholder named after the last path part, or null for an abstract type; Unity
        /// reads the real asset and returns null when nothing is stored at the path.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            return Placeholder.Make(Path.GetFileName(path), systemTypeInstance);
        }

        /// <summary>
        /// Empty here; Unity frees the asset's memory, and it is read from disk again on the next
        /// load.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }
    }

    public class AssetBundle : Object
    {
        private static readonly List<AssetBundle> s_Loaded = new List<AssetBundle>();
        private readonly string m_Folder;
        private readonly Dictionary<string, Object> m_Cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        private AssetBundle(string folder)
        {
            m_Folder = folder;
            name = Path.GetFileName(folder);
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (!Directory.Exists(path))
            {
                Debug.LogError("No bundle folder at " + path + ".");
                return null;
            }
            string full = Path.GetFullPath(path);
            foreach (AssetBundle b in s_Loaded)
            {
                if (b.m_Folder == full)
                {
                    Debug.LogError("The bundle " + path + " is open already.");
                    return null;
                }
            }
            AssetBundle bundle = new AssetBundle(full);
            s_Loaded.Add(bundle);
            return bundle;
        }

        public static AssetBundle[] GetAllLoadedAssetBundles()
        {
            return s_Loaded.ToArray();
        }

        private string FindFile(string assetName)
        {
            string direct = Path.Combine(m_Folder, assetName);
            if (File.Exists(direct))
            {
                return direct;
            }
            string wanted = Path.GetFileName(assetName);
            foreach (string file in Directory.GetFiles(m_Folder, "*", SearchOption.AllDirectories))
            {
                string fn = Path.GetFileName(file);
                if (string.Equals(fn, wanted, StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetFileNameWithoutExtension(fn), wanted, StringComparison.OrdinalIgnoreCase))
                {
                    return file;
                }
            }
            return null;
        }

        /// <summary>
        /// Names here are lowercase paths relative to the bundle folder, whereas Unity lists the
        /// project asset paths the bundle was built from.
        /// </summary>
        public string[] GetAllAssetNames()
        {
            List<string> names = new List<string>();
            foreach (string file in Directory.GetFiles(m_Folder, "*", SearchOption.AllDirectories))
            {
                names.Add(Path.GetRelativePath(m_Folder, file).Replace('\\', '/').ToLowerInvariant());
            }
            return names.ToArray();
        }

        public T LoadAsset<T>(string assetName) where T : Object
        {
            return LoadAsset(assetName, typeof(T)) as T;
        }

        /// <summary>
        /// Any file whose name matches gives an asset of the requested type, a blank placeholder
        /// unless it is a TextAsset; Unity returns the stored asset, and null when its type does
        /// not fit.
        /// </summary>
        public Object LoadAsset(string assetName, Type type)
        {
            string file = FindFile(assetName);
            if (file == null)
            {
                return null;
            }
            string key = file + "|" + type.FullName;
            Object cached;
            if (m_Cache.TryGetValue(key, out cached) && cached)
            {
                return cached;
            }
            Object asset = type == typeof(TextAsset) ? new TextAsset(File.ReadAllBytes(file)) : Placeholder.Make(Path.GetFileNameWithoutExtension(file), type);
            if (asset != null)
            {
                if (asset is TextAsset)
                {
                    asset.name = Path.GetFileNameWithoutExtension(file);
                }
                m_Cache[key] = asset;
            }
            return asset;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            s_Loaded.Remove(this);
            if (unloadAllLoadedObjects)
            {
                foreach (Object o in m_Cache.Values)
                {
                    DestroyImmediate(o);
                }
            }
            m_Cache.Clear();
            m_Destroyed = true;
        }
    }
}
