using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Unity's part of the start, and nothing more: point the streaming assets at the game data
/// (the first argument, or the shipped StreamingAssets folder), put the start component on a
/// GameObject as the first scene would, and run the player loop for a bounded number of frames.
/// </summary>
internal static class Program
{
    private const int Frames = 150;

    private static int Main(string[] args)
    {
        string data = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        Application.streamingAssetsPath = Path.GetFullPath(data);
        GameObject start = new GameObject("Main");
        start.AddComponent<MUGame.Main>();
        EngineLoop.RunFrames(Frames);
        return 0;
    }
}
