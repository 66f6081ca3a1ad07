/*
 * Exercises LuaAliyun's upload and download, both from Lua and from C#, inside a temp folder. Each
 * test instance gets its own folder and redirects persistentDataPath into it. Dispose restores the
 * path, sets the private static instance field to null by reflection and deletes the folder.
 * Result callbacks are checked right after the calls that receive them.
 */
using System;
using System.IO;
using System.Reflection;
using LuaInterface;
using MUGame;
using UnityEngine;
using Xunit;

namespace Tests.Services
{
    public class AliyunTests : IDisposable
    {
        private readonly string m_OldPersistent = Application.persistentDataPath;
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "mu-aliyun-" + Guid.NewGuid().ToString("N"));

        public AliyunTests()
        {
            Directory.CreateDirectory(m_Dir);
            Application.persistentDataPath = Path.Combine(m_Dir, "persistent");
        }

        public void Dispose()
        {
            Application.persistentDataPath = m_OldPersistent;
            typeof(LuaAliyun).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Directory.Delete(m_Dir, true);
        }

        [Fact]
        public void LuaUploadsAFileAndDownloadsItBack()
        {
            string local = Path.Combine(m_Dir, "shot.jpg");
            string back = Path.Combine(m_Dir, "down", "shot.jpg");
            File.WriteAllText(local, "picture bytes");
            using (LuaState lua = new LuaState())
            {
                LuaBinder.Bind(lua);
                // Esc doubles the backslashes in the paths so they survive as Lua string literals;
                // the upload URL is expected to be the bucket address followed by the object key.
                lua.DoString(@"
                    local oss = MUGame.LuaAliyun.GetInstance()
                    oss:SetBucket('mu-share', 'https://mu-share.oss.example')
                    oss:Init('mu-share', 'https://oss.example', 'key-id', 0)
                    url = oss:UploadFile('" + Esc(local) + @"', 'u42/shot.jpg')
                    path = oss:DownloadFile('u42/shot.jpg', '" + Esc(back) + "')");
                Assert.Equal("https://mu-share.oss.example/u42/shot.jpg", lua["url"]);
                Assert.Equal(back, lua["path"]);
            }
            Assert.Equal("picture bytes", File.ReadAllText(back));
            // After a successful upload, the local file is expected to be gone.
            Assert.False(File.Exists(local));
        }

        [Fact]
        public void AnAbortedUploadStoresNothingAndAMissingFileDoesNotDownload()
        {
            string local = Path.Combine(m_Dir, "clip.mp4");
            // A 200 KB file; the progress callback aborts the task for this path, and the result
            // callback records the key and the success flag.
            File.WriteAllBytes(local, new byte[200 * 1024]);
            LuaAliyun oss = LuaAliyun.GetInstance();
            oss.Init("mu-share", "https://oss.example", "key-id", 0);
            string answer = null;
            oss.UploadFile(local, "u42/clip.mp4", true, (s, e) => oss.AbortTask(local), (name, ok) => answer = name + " " + ok);
            Assert.Equal("u42/clip.mp4 False", answer);
            // An aborted upload leaves the local file in place.
            Assert.True(File.Exists(local));

            string back = Path.Combine(m_Dir, "clip.mp4.down");
            // u42/clip.mp4 was never stored, so the download reports false and writes no file.
            oss.DownOverrideFile("u42/clip.mp4", back, null, (remote, path, ok) => answer = remote + " " + ok);
            Assert.Equal("u42/clip.mp4 False", answer);
            Assert.False(File.Exists(back));
        }

        private static string Esc(string path)
        {
            // Doubles each backslash so that Windows paths stay intact inside a single-quoted Lua
            // string.
            return path.Replace("\\", "\\\\");
        }
    }
}
