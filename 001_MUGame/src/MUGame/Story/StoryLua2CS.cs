/*
 * Exposes story playback to Lua. Its read-only state properties mirror StoryModule, and its
 * methods forward play, preload, skip and abort requests to it. InitializeStoryModule must run
 * first: it binds the Lua callbacks, hands StoryModule the client proxy and registers the effect
 * sub-manager.
 */
using MUEngine;
using MUModule.Story;
using System;
using LuaInterface;

namespace MUGame.Story
{
    public static class StoryLua2CS
    {
        /// <summary>
        /// 是否正在加载剧情
        /// </summary>
        public static bool IsLoadingStory { get { return StoryModule.IsLoading; } }
        /// <summary>
        /// 是否正在播放剧情
        /// </summary>
        public static bool IsPlayingStory { get { return StoryModule.IsPlaying; } }
        public static int PlayingStorySN { get { return StoryModule.PlayingStorySN; } }
        public static event EventHandler DialogFinished;
        public static bool HasDialogFinished { get;set; }

        public static void InitializeStoryModule(LuaTable luaTable)
        {
            // Lua handles are bound before StoryModule receives the proxy, so any callback the
            // module makes through the proxy finds them set.
            StoryCS2Lua.Initialize(luaTable);
            StoryModule.Initialize(StoryClientProxy.Instance);
            StoryModule.RegisterSubManager(EffectManagerExtent.Instance);
        }

        public static void PlayStory(StoryConfig config)
        {
            StoryModule.PlayStory(config);
        }

        public static void PreloadStoryResource(string storyName)
        {
            StoryModule.PreloadStoryResource(storyName);
        }

        public static void SkipCurrentStory()
        {
            StoryModule.SkipCurrentStory();
        }

        public static void AbortCurrentStory()
        {
            StoryModule.AbortCurrentStory();
        }

        public static void RaiseDialogFinished()
        {
            // Does nothing without subscribers; the sender is null and the args carry no data.
            // HasDialogFinished is not touched here.
            if (DialogFinished != null) { DialogFinished(null, new EventArgs()); }
        }
    }
}
