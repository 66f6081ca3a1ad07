/*
 * Covers the opening movie. The first test points streamingAssetsPath at a temporary folder
 * holding REMAIN-Open.mp4 and wires a CGAndroid to a hidden StartGame object and a MediaPlayer.
 * After Init and a successful SDK init, it expects StartGame to be active and the CG object
 * destroyed within three frames. The second test counts how often the static
 * VideoPlayer.OnMovieEnd event fires when a player is stopped. Both tests restore global state in
 * finally.
 */
using System;
using System.IO;
using MUGame;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using Xunit;

namespace Tests.Services
{
    public class VideoTests
    {
        [Fact]
        public void OpeningCGPlaysOnSdkInitAndThenStartsTheGame()
        {
            string oldAssets = Application.streamingAssetsPath;
            string dir = Path.Combine(Path.GetTempPath(), "mu-cg-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The test expects the CG to find a file of this name in the streaming assets folder.
            File.WriteAllBytes(Path.Combine(dir, "REMAIN-Open.mp4"), new byte[16]);
            Application.streamingAssetsPath = dir;
            GameObject start = new GameObject("StartGame");
            GameObject cgObj = new GameObject("CG");
            try
            {
                start.SetActive(false);
                CGAndroid cg = cgObj.AddComponent<CGAndroid>();
                cg.StartGameObj = start;
                cg.VideoPlayer = cgObj.AddComponent<MediaPlayer>();
                cg.Init();
                cg.OnSDKInit("success");
                EngineLoop.RunFrames(3);
                Assert.True(start.activeSelf);
                // Unity's overloaded equality reports a destroyed object as null, so this checks
                // that the CG object destroyed itself.
                Assert.True(cgObj == null);
            }
            finally
            {
                // Clears the IsSDKLegal flag on the OneSDK singleton, so later tests start with it
                // false.
                OneSDK.GetInstance().IsSDKLegal = false;
                Application.streamingAssetsPath = oldAssets;
                UnityEngine.Object.DestroyImmediate(start);
                UnityEngine.Object.DestroyImmediate(cgObj);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void StoppingTheOpeningMovieEndsItOnce()
        {
            int ends = 0;
            System.Action onEnd = () => ends++;
            // OnMovieEnd is static, so the handler must be removed in finally or it would keep
            // counting in other tests.
            VideoPlayer.OnMovieEnd += onEnd;
            GameObject go = new GameObject("Video");
            try
            {
                VideoPlayer player = go.AddComponent<VideoPlayer>();
                // One frame runs before stopVideo is called.
                EngineLoop.RunFrame();
                player.stopVideo();
                EngineLoop.RunFrames(3);
                // Three more frames follow the stop, yet the end is counted exactly once, and the
                // player component is destroyed.
                Assert.Equal(1, ends);
                Assert.True(player == null);
            }
            finally
            {
                VideoPlayer.OnMovieEnd -= onEnd;
                UnityEngine.Object.DestroyImmediate(go);
            }
        }
    }
}
