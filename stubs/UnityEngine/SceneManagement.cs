// Stand-in for Unity's UnityEngine.SceneManagement (host engine API): scenes are not written; LoadScene makes an empty
// scene of that name, destroys the previous scene's objects (but those kept with DontDestroyOnLoad) and raises the events. Own code.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0
    }

    public struct Scene
    {
        internal string m_Name;
        internal int m_Handle;

        public string name
        {
            get { return m_Name; }
        }

        internal GameObject[] GetRootGameObjects()
        {
            int h = m_Handle;
            return GameObject.s_Live.FindAll(go => go.transform.parent == null && go.scene.m_Handle == h).ToArray();
        }

        public override bool Equals(object obj)
        {
            return obj is Scene && ((Scene)obj).m_Handle == m_Handle;
        }

        public override int GetHashCode()
        {
            return m_Handle;
        }
    }

    public static class SceneManager
    {
        private static int s_NextHandle = 2;
        private static readonly List<Scene> s_Scenes = new List<Scene> { new Scene { m_Name = "Main", m_Handle = 1 } };
        private static Scene s_Active = s_Scenes[0];

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static event Action<Scene> sceneUnloaded;

        public static event Action<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene()
        {
            return s_Active;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        /// <summary>
        /// Unity completes a LoadScene call at the next frame; this stub swaps scenes within the
        /// call, so any sceneUnloaded, activeSceneChanged and sceneLoaded handlers have already run
        /// when it returns.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Scene scene = new Scene { m_Name = sceneName, m_Handle = s_NextHandle++ };
            if (mode == LoadSceneMode.Single)
            {
                foreach (Scene old in s_Scenes.ToArray())
                {
                    foreach (GameObject go in old.GetRootGameObjects())
                    {
                        if (!go.m_DontDestroyOnLoad)
                        {
                            Object.DestroyImmediate(go);
                        }
                    }
                    s_Scenes.Remove(old);
                    if (sceneUnloaded != null)
                    {
                        sceneUnloaded(old);
                    }
                }
            }
            s_Scenes.Add(scene);
            if (mode == LoadSceneMode.Single)
            {
                Scene old = s_Active;
                s_Active = scene;
                foreach (GameObject go in GameObject.s_Live)
                {
                    if (go.m_DontDestroyOnLoad)
                    {
                        go.scene = scene;
                    }
                }
                if (activeSceneChanged != null)
                {
                    activeSceneChanged(old, scene);
                }
            }
            Time.LevelLoaded();
            if (sceneLoaded != null)
            {
                sceneLoaded(scene, mode);
            }
        }
    }
}
