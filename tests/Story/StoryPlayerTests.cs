using System;
using System.Collections.Generic;
using System.IO;
using MUEngine;
using MUModule.Story;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Story
{
    public class StoryPlayerTests : IDisposable
    {
        private class TestProxy : IStoryClientProxy
        {
            public List<string> Heard = new List<string>();
            public List<Action> UpdateActions = new List<Action>();

            public bool IsHighQuality { get { return true; } }
            public int MaskUILayer { get { return 200; } }
            public void RegisterUpdateAction(Action updateAction) { UpdateActions.Add(updateAction); }
            public void AddNextFrameExecuteAction(Action nfAction) { }
            public StoryConfig CreateDefaultConfig() { return new StoryConfig(); }
            public StoryConfig GetStoryConfig(string name) { return null; }
            public Camera GetUICamera() { return null; }
            public MUActorEntity GetHero() { return null; }
            public string GetDefaultFontName() { return "FZY3K.TTF"; }
            public T UnserializeJson<T>(string jsonString) { return fastJSON.JSON.ToObject<T>(jsonString); }
            public Type GetTypeByName(string typeName) { return typeof(StoryModule).Assembly.GetType(typeName); }
            public List<string> GetPreloadResourceList() { return null; }
            public void LoadStarted(int storyID) { Heard.Add("LoadStarted " + storyID); }
            public void FadeInStarted(MUStory story) { Heard.Add("FadeInStarted"); }
            public void PrePlayStarted(MUStory story) { Heard.Add("PrePlayStarted"); }
            public void PlayStarted(MUStory story) { Heard.Add("PlayStarted"); }
            public void PrePlayFinished(MUStory story) { Heard.Add("PrePlayFinished"); }
            public void PlayFinished(StoryConfig config) { Heard.Add("PlayFinished " + config.StorySN); }

            public void Tick()
            {
                for (int i = 0; i < UpdateActions.Count; ++i) { UpdateActions[i](); }
            }
        }

        private readonly string _dir;
        private readonly string _oldStreaming;
        private readonly GameObject _root;
        private readonly TestProxy _proxy = new TestProxy();

        public StoryPlayerTests()
        {
            _dir = Path.Combine(Path.GetTempPath(), "h10story_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(_dir, "story.bundle"));
            _oldStreaming = Application.streamingAssetsPath;
            Application.streamingAssetsPath = _dir;
            _root = new GameObject("root");
            MURoot.Start(_root);
            StoryModule.Initialize(_proxy);
        }

        public void Dispose()
        {
            StoryModule.AbortCurrentStory();
            UnityEngine.Object.DestroyImmediate(_root);
            UnityEngine.Object.DestroyImmediate(StoryUIManager.UIRoot);
            Application.streamingAssetsPath = _oldStreaming;
            Directory.Delete(_dir, true);
        }

        private static string Item(string typeName, string json)
        {
            return "{\"TypeName\":" + fastJSON.JSON.ToJSON(typeName) + ",\"Json\":" + fastJSON.JSON.ToJSON(json) + "}";
        }

        private void WriteStory(string name, int length, params string[] events)
        {
            string json = "{\"Length\":" + length + ",\"FrameRate\":30,\"Events\":[" + string.Join(",", events) + "]}";
            File.WriteAllText(Path.Combine(_dir, "story.bundle", name + ".json"), json);
        }

        private void Frames(int n)
        {
            for (int i = 0; i < n; ++i)
            {
                EngineLoop.RunFrame();
                _proxy.Tick();
            }
        }

        private static string CenterText(int start, int length, string text)
        {
            return Item("MUModule.Story.JsonCenterTextEvent",
                "{\"StartFrame\":" + start + ",\"Length\":" + length + ",\"Text\":\"" + text + "\",\"Width\":500,\"FadeInTime\":1}");
        }

        private static Text CenterTextComponent()
        {
            var canvas = StoryUIManager.UIRoot.transform.Find("CenterText");
            return canvas == null ? null : canvas.GetComponentInChildren<Text>(true);
        }

        [Fact]
        public void StoryLoadsPlaysTextAtItsTimeAndFinishes()
        {
            WriteStory("s1", 12, CenterText(3, 6, "hello"));
            StoryModule.PlayStory(new StoryConfig { StoryName = "s1", StorySN = 7 });
            Assert.True(StoryModule.IsLoading);
            Assert.Equal(7, StoryModule.PlayingStorySN);

            Frames(2);
            Assert.True(StoryModule.IsPlaying);
            Assert.Equal(new[] { "LoadStarted 7", "FadeInStarted", "PrePlayStarted", "PlayStarted" }, _proxy.Heard);
            Assert.Null(CenterTextComponent());

            Frames(4);
            var text = CenterTextComponent();
            Assert.True(text.gameObject.activeInHierarchy);
            Assert.Equal("hello", text.text);
            Assert.Equal(500f, text.rectTransform.sizeDelta.x);
            Assert.InRange(text.color.a, 0.01f, 0.99f);

            Frames(6);
            Assert.False(text.gameObject.activeInHierarchy);
            Frames(3);
            Assert.False(StoryModule.IsPlaying);
            Assert.Equal("PlayFinished 7", _proxy.Heard[_proxy.Heard.Count - 1]);
            Assert.Equal(0, StoryModule.PlayingStorySN);
        }

        [Fact]
        public void SkipEndsAPlayingStoryAtOnce()
        {
            WriteStory("s2", 300, CenterText(0, 300, "long"));
            StoryModule.PlayStory(new StoryConfig { StoryName = "s2", StorySN = 2 });
            Frames(4);
            Assert.True(CenterTextComponent().gameObject.activeInHierarchy);

            StoryModule.SkipCurrentStory();
            Assert.False(StoryModule.IsPlaying);
            Assert.False(CenterTextComponent().gameObject.activeInHierarchy);
            Assert.Equal(new[] { "PrePlayFinished", "PlayFinished 2" }, _proxy.Heard.GetRange(_proxy.Heard.Count - 2, 2));
        }

        [Fact]
        public void UnknownEventTypeIsReportedAndNotPlayed()
        {
            WriteStory("s3", 30, Item("MUModule.Story.JsonNoSuchEvent", "{}"), CenterText(0, 30, "never"));
            StoryModule.PlayStory(new StoryConfig { StoryName = "s3", StorySN = 3 });
            Frames(3);
            Assert.False(StoryModule.IsPlaying);
            Assert.DoesNotContain("PlayStarted", _proxy.Heard);
            Assert.Equal("PlayFinished 3", _proxy.Heard[_proxy.Heard.Count - 1]);
            Assert.Null(CenterTextComponent());
        }
    }
}
