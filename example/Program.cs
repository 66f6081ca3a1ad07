using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Unity's part of the start, and nothing more: point the streaming assets at the game data
/// (the first argument, or the shipped StreamingAssets folder), lay out the first scene (its
/// loading view and the GameObject with the start component) and run the player loop for a
/// bounded number of frames.
/// </summary>
internal static class Program
{
    private const int Frames = 150;

    private static int Main(string[] args)
    {
        string data = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        Application.streamingAssetsPath = Path.GetFullPath(data);
        LoadingView();
        GameObject start = new GameObject("Main");
        start.AddComponent<MUGame.Main>();
        EngineLoop.RunFrames(Frames);
        Debug.Log("Quality after the preload check: " + MUGame.GameConfig.TestDeviceInfo);
        Transform view = GameObject.Find("UI-Loading(Clone)").transform;
        Debug.Log("Loading view: " + view.Find("Image-JinduBack/Text-Loading").GetComponent<UnityEngine.UI.Text>().text + " " + view.Find("Text-Tips1").GetComponent<UnityEngine.UI.Text>().text);
        return 0;
    }

    /// <summary>The first scene's loading view: the named parts LoadingScreen binds to.</summary>
    private static void LoadingView()
    {
        GameObject root = new GameObject("UI-Loading(Clone)", typeof(RectTransform));
        foreach (string path in new[] { "Image-JinduBack/Text-Loading", "Text-Tips1", "Text-Tips2", "UIEffectHua", "Image-TiShi/Text-MS", "Image-TiShi/Button-Que/Text", "Image-Backimage" })
        {
            Transform parent = root.transform;
            foreach (string name in path.Split('/'))
            {
                Transform t = parent.Find(name);
                if (t == null)
                {
                    t = new GameObject(name, typeof(RectTransform)).transform;
                    t.SetParent(parent, false);
                }
                parent = t;
            }
            if (path.EndsWith("Text-Loading") || path.Contains("Text-Tips") || path.EndsWith("Text-MS") || path.EndsWith("/Text"))
            {
                parent.gameObject.AddComponent<UnityEngine.UI.Text>();
            }
        }
        root.transform.Find("Image-Backimage").gameObject.AddComponent<LoadingImages>();
    }
}
