/*
 * Supplies the story module with game services and forwards its lifecycle callbacks to Lua. A
 * single Instance is built in the static constructor, and StoryLua2CS.InitializeStoryModule hands
 * it to StoryModule. The explicit IStoryClientProxy members then serve the module, mostly by
 * delegating hero, config and notification calls to StoryCS2Lua. Actions given to
 * RegisterUpdateAction pile up in a list that Update runs in order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LuaInterface;
using MUEngine;
using MUModule;
using MUModule.Story;
using UnityEngine;
using UnityEngine.UI;
using MUCore;

namespace MUGame.Story
{
    /// <summary>
    /// 剧情系统代理
    /// </summary>
    public class StoryClientProxy : MUModule, IStoryClientProxy
    {
        /// <summary>
        /// Cached after the first successful lookup; while the scene has none, it stays null and is
        /// looked up again on every read.
        /// </summary>
        private LightFaceEffect _lightEffect;

        #region IStoryClientProxy 
        bool IStoryClientProxy.IsHighQuality
        {
            get
            {
                if (_lightEffect == null)
                {
                    // Explicit cast, so a scene that is not an MUBaseScene makes this throw.
                    _lightEffect = ((MUBaseScene)MURoot.Scene).LightFaceEffect;
                }
                // Without a light effect the quality cannot be read, so low quality is reported.
                if (_lightEffect == null) return false;
                return _lightEffect.TerrainXQulity == TerrainX.TerrainXQualityLevel.High;
            }
        }

        int IStoryClientProxy.MaskUILayer
        {
            get { return 200; }
        }
        
        /// <summary>
        /// Null actions are ignored. Nothing removes actions, and one added twice runs twice per
        /// Update.
        /// </summary>
        void IStoryClientProxy.RegisterUpdateAction(System.Action updateAction)
        {
            if (updateAction != null)
            {
                updateActions.Add(updateAction);
            }
        }


        void IStoryClientProxy.AddNextFrameExecuteAction(System.Action nfAction)
        {
            if (nfAction != null)
            {
                MUGame.Events.Common.NextFrameExecute += nfAction;
            }
        }

        StoryConfig IStoryClientProxy.CreateDefaultConfig()
        {
            return LHStoryConfig.CreateDefault();
        }

        StoryConfig IStoryClientProxy.GetStoryConfig(string name)
        {
            return StoryCS2Lua.GetConfigByName(name);
        }

        Camera IStoryClientProxy.GetUICamera()
        {
            return GameUIComponent.UICamera;
        }

        MUActorEntity IStoryClientProxy.GetHero()
        {
            return StoryCS2Lua.GetHeroActorEntity();
        }

        string IStoryClientProxy.GetDefaultFontName()
        {
            return "FZY3K.TTF";
        }

        T IStoryClientProxy.UnserializeJson<T>(string jsonString)
        {
            return fastJSON.JSON.ToObject<T>(jsonString);
        }

        /// <summary>
        /// Type.GetType finds names outside the calling assembly and mscorlib only when they are
        /// assembly-qualified, and returns null when nothing matches.
        /// </summary>
        System.Type IStoryClientProxy.GetTypeByName(string typeName)
        {
            return Type.GetType(typeName);
        }

        List<string> IStoryClientProxy.GetPreloadResourceList()
        {
            return null;
        }

        void IStoryClientProxy.LoadStarted(int storyID)
        {
            StoryCS2Lua.OnLoadStarted(storyID);
        }

        void IStoryClientProxy.FadeInStarted(MUStory story)
        {
            StoryCS2Lua.OnFadeInStarted(story.Config);
        }

        void IStoryClientProxy.PrePlayStarted(MUStory story)
        {
            StoryCS2Lua.OnPrePlayStarted(story.Config);
        }

        void IStoryClientProxy.PlayStarted(MUStory story)
        {
            StoryCS2Lua.OnPlayStarted(story.Config);
        }

        void IStoryClientProxy.PrePlayFinished(MUStory story)
        {
            // The dialog cache is cleared before Lua hears that pre-play finished, and only when
            // the lookup returns an instance.
            var dialogUI = StoryUIManager.Instance.GetSingleton<StoryDialogUI>(false);
            if (dialogUI != null)
            {
                dialogUI.ClearCache();
            }

            StoryCS2Lua.OnPrePlayFinished(story.Config);
        }

        /// <summary>
        /// Unlike the other callbacks, this one receives the config directly rather than the story.
        /// </summary>
        void IStoryClientProxy.PlayFinished(StoryConfig config)
        {
            StoryCS2Lua.OnPlayFinished(config);
        }
        #endregion
        public static StoryClientProxy Instance { get; private set; }
        static StoryClientProxy()
        {
            Instance = new StoryClientProxy();
        }
        private List<System.Action> updateActions = new List<Action>();

        /// <summary>
        /// Count is re-read each pass, so an action registered during the loop also runs in the
        /// same Update.
        /// </summary>
        public override void Update()
        {
            for (var i = 0; i < updateActions.Count; ++i)
            {
                updateActions[i]();
            }
        }

        /// <summary>
        /// Reports the module enabled only in the NORMAL state.
        /// </summary>
        protected override bool EnableInCurrentState(States currentState)
        {
            return currentState == States.NORMAL;
        }
    }
}
