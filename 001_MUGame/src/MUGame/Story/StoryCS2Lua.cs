/*
 * Bridges C# story code to a Lua story manager table. Initialize stores that table and looks up
 * each named Lua function once, keeping the handles in static fields. Each public wrapper then
 * calls its cached function with the table as the first argument, so the Lua side receives it as
 * self. Notification wrappers go through CallFunction and discard any results. Wrappers that need
 * a value use Invoke with typed arguments and return what Lua gives back. Initialize must run
 * before any wrapper, since every call reads the cached handles and the table.
 */
using LuaInterface;
using MUModule.Story;
using MUEngine;

namespace MUGame.Story
{
    public static class StoryCS2Lua
    {
        #region property

        /// <summary>
        /// Lua story manager table set by Initialize; it is pushed ahead of every call's own
        /// arguments, so each Lua function runs as its method.
        /// </summary>
        private static LuaTable luaStoryManager;
        /// <summary>
        /// These handles come from name lookups in Initialize and InitializeEditorFuncs and are
        /// stored unchecked, so each wrapper assumes its Lua name existed in the table.
        /// </summary>
        private static LuaFunction setIsEdittingStoryFunc;
        private static LuaFunction onLoadStartedFunc;
        private static LuaFunction onFadeInStartedFunc;
        private static LuaFunction onPrePlayStartedFunc;
        private static LuaFunction onPlayStartedFunc;
        private static LuaFunction onPrePlayFinishedFunc;
        private static LuaFunction onPlayFinishedFunc;
        private static LuaFunction getConfigByNameFunc;
        private static LuaFunction getHeroActorEntityFunc;
        private static LuaFunction createActorFunc;
        private static LuaFunction createNpcFunc;
        private static LuaFunction createMonsterFunc;
        private static LuaFunction createHeroFunc;
        private static LuaFunction createStoryMainActorFunc;
        private static LuaFunction setStoryMainActorFunc;
        private static LuaFunction showSubtitleFunc;
        private static LuaFunction hideSubtitleFunc;
        private static LuaFunction getHeroNameFunc;
        private static LuaFunction getHeroSculptFunc;
        private static LuaFunction getPortraitInfoFunc;
        private static LuaFunction dressUpAsHeroFun;
        private static LuaFunction showStoryDialogViewFunc;
        private static LuaFunction hideStoryDialogViewFunc;
        private static LuaFunction showUIFunc;
        private static LuaFunction hideUIFunc;
        private static LuaFunction changePhaseFunc;

        #endregion

        /// <summary>
        /// Reassigns the table and every cached handle, so calling it again rebinds all wrappers to
        /// the new table.
        /// </summary>
        internal static void Initialize(LuaTable luaTable)
        {
            StoryCS2Lua.luaStoryManager = luaTable;
            onLoadStartedFunc = luaStoryManager.GetLuaFunction("OnLoadStarted");
            onFadeInStartedFunc = luaStoryManager.GetLuaFunction("OnFadeInStarted");
            onPrePlayStartedFunc = luaStoryManager.GetLuaFunction("OnPrePlayStarted");
            onPlayStartedFunc = luaStoryManager.GetLuaFunction("OnPlayStarted");
            onPrePlayFinishedFunc = luaStoryManager.GetLuaFunction("OnPrePlayFinished");
            onPlayFinishedFunc = luaStoryManager.GetLuaFunction("OnPlayFinished");
            getConfigByNameFunc = luaStoryManager.GetLuaFunction("GetConfigByName");
            getHeroActorEntityFunc = luaStoryManager.GetLuaFunction("GetHeroActorEntity");
            createActorFunc = luaStoryManager.GetLuaFunction("CreateActorLHandler");
            createNpcFunc = luaStoryManager.GetLuaFunction("CreateNpcLHandler");
            createMonsterFunc = luaStoryManager.GetLuaFunction("CreateMonsterLHandler");
            createHeroFunc = luaStoryManager.GetLuaFunction("CreateHeroLHandler");
            createStoryMainActorFunc = luaStoryManager.GetLuaFunction("CreateMainActorLHandler");
            showSubtitleFunc = luaStoryManager.GetLuaFunction("ShowSubtitle");
            hideSubtitleFunc = luaStoryManager.GetLuaFunction("HideSubtitle");
            getHeroNameFunc = luaStoryManager.GetLuaFunction("GetHeroName");
            getHeroSculptFunc = luaStoryManager.GetLuaFunction("GetHeroSculpt");
            getPortraitInfoFunc = luaStoryManager.GetLuaFunction("GetPortraitInfo");
            dressUpAsHeroFun = luaStoryManager.GetLuaFunction("DressUpAsHero");
            showStoryDialogViewFunc = luaStoryManager.GetLuaFunction("ShowStoryDialogView");
            hideStoryDialogViewFunc = luaStoryManager.GetLuaFunction("HideStoryDialogView");
            showUIFunc = luaStoryManager.GetLuaFunction("ShowUI");
            hideUIFunc = luaStoryManager.GetLuaFunction("HideUI");
            changePhaseFunc = luaStoryManager.GetLuaFunction("ChangePhase");
            InitializeEditorFuncs(luaTable);
        }

        /// <summary>
        /// Only the editor hooks live here and Initialize calls this at its end. Until it has run,
        /// SetIsEdittingStory and EditorSetStoryMainActor run on null functions. It reads the
        /// static table, not the argument, so Initialize must run first.
        /// </summary>
        private static void InitializeEditorFuncs(LuaTable luaTable)
        {
            setIsEdittingStoryFunc = luaStoryManager.GetLuaFunction("SetIsEdittingStory");
            setStoryMainActorFunc = luaStoryManager.GetLuaFunction("EditorSetStoryMainActor");
        }

        /// <summary>
        /// Lua receives (manager, isEditting).
        /// </summary>
        public static void SetIsEdittingStory(bool isEditting)
        {
            CallFunction(setIsEdittingStoryFunc, isEditting);
        }

        /// <summary>
        /// Unlike the later lifecycle notifications, which pass a StoryConfig, this one passes only
        /// the story serial number.
        /// </summary>
        public static void OnLoadStarted(int storySN)
        {
            CallFunction(onLoadStartedFunc, storySN);
        }

        /// <summary>
        /// The config-based notifications for fade-in, pre-play start, play start, pre-play finish
        /// and play finish each forward the StoryConfig object unchanged as the second Lua
        /// argument.
        /// </summary>
        public static void OnFadeInStarted(StoryConfig config)
        {
            CallFunction(onFadeInStartedFunc, config);
        }

        public static void OnPrePlayStarted(StoryConfig config)
        {
            CallFunction(onPrePlayStartedFunc, config);
        }

        public static void OnPlayStarted(StoryConfig config)
        {
            CallFunction(onPlayStartedFunc, config);
        }

        public static void OnPrePlayFinished(StoryConfig config)
        {
            CallFunction(onPrePlayFinishedFunc, config);
        }

        public static void OnPlayFinished(StoryConfig config)
        {
            CallFunction(onPlayFinishedFunc, config);
        }

        /// <summary>
        /// Invoke&lt;LuaTable, LuaTable&gt; means one LuaTable argument (the manager) and a
        /// LuaTable result; StoryActorWithLua uses the returned table as its per-actor handler.
        /// </summary>
        public static LuaTable CreateActorLHandler()
        {
            return createActorFunc.Invoke<LuaTable, LuaTable>(luaStoryManager);
        }

        /// <summary>
        /// Requires config to be an LHStoryConfig: for any other type the as-cast yields null and
        /// reading RefLuaTable throws. Lua receives the config's own table, not the C# object.
        /// </summary>
        public static LuaTable CreateMainActorLHandler(StoryConfig config)
        {
            var lConfig = config as LHStoryConfig;
            return createStoryMainActorFunc.Invoke<LuaTable, LuaTable, LuaTable>(luaStoryManager, lConfig.RefLuaTable);
        }

        /// <summary>
        /// StoryNPC calls this only when its NpcID is above zero.
        /// </summary>
        public static LuaTable CreateNpcLHandler(int npcSN)
        {
            return createNpcFunc.Invoke<LuaTable, int, LuaTable>(luaStoryManager, npcSN);
        }

        public static LuaTable CreateMonsterLHandler(int monsterSN)
        {
            return createMonsterFunc.Invoke<LuaTable, int, LuaTable>(luaStoryManager, monsterSN);
        }

        public static LuaTable CreateHeroLHandler()
        {
            return createHeroFunc.Invoke<LuaTable, LuaTable>(luaStoryManager);
        }

        /// <summary>
        /// Editor hook bound in InitializeEditorFuncs; Lua receives (manager, config, entityID).
        /// </summary>
        public static void EditorSetStoryMainActor(StoryConfig config, string entityID)
        {
            CallFunction(setStoryMainActorFunc, config, entityID);
        }

        /// <summary>
        /// StoryClientProxy.GetHero forwards this entity to the story module as the hero.
        /// </summary>
        public static MUActorEntity GetHeroActorEntity()
        {
            return getHeroActorEntityFunc.Invoke<LuaTable, MUActorEntity>(luaStoryManager);
        }

        /// <summary>
        /// StoryClientProxy.GetStoryConfig resolves story names through this call.
        /// </summary>
        public static StoryConfig GetConfigByName(string storyName)
        {
            return getConfigByNameFunc.Invoke<LuaTable, string, StoryConfig>(luaStoryManager, storyName);
        }

        public static void ShowSubtitle(string subtitleText)
        {
            CallFunction(showSubtitleFunc, subtitleText);
        }

        public static void HideSubtitle()
        {
            CallFunction(hideSubtitleFunc);
        }

        public static string GetHeroName()
        {
            return getHeroNameFunc.Invoke<LuaTable, string>(luaStoryManager);
        }

        /// <summary>
        /// Lua returns a plain integer that is cast straight to ESculpt without a range check, so a
        /// number outside the enum gives an unnamed ESculpt value.
        /// </summary>
        public static ESculpt GetHeroSculpt()
        {
            int id = getHeroSculptFunc.Invoke<LuaTable, int>(luaStoryManager);
            return (ESculpt)id;
        }

        public static PortraitInfo GetPortraitInfo(int characterSN)
        {
            return getPortraitInfoFunc.Invoke<LuaTable, int, PortraitInfo>(luaStoryManager, characterSN);
        }

        public static void DressUpAsHero(MUActorEntity heroActor)
        {
            CallFunction(dressUpAsHeroFun, heroActor);
        }

        public static void ShowStoryDialogView(DialogInfoSequence dialogParam)
        {
            CallFunction(showStoryDialogViewFunc, dialogParam);
        }

        public static void HideStoryDialogView()
        {
            CallFunction(hideStoryDialogViewFunc);
        }

        /// <summary>
        /// Null arguments become empty strings, so Lua always receives two strings rather than nil.
        /// </summary>
        public static void ShowUI(string uiName, string displayParam)
        {
            uiName = uiName ?? string.Empty;
            displayParam = displayParam ?? string.Empty;
            CallFunction(showUIFunc, uiName, displayParam);
        }

        public static void HideUI(string uiName)
        {
            // Same null-to-empty rule as ShowUI.
            uiName = uiName ?? string.Empty;
            CallFunction(hideUIFunc, uiName);
        }

        public static void ChangePhase(int phaseID)
        {
            CallFunction(changePhaseFunc, phaseID);
        }

        /// <summary>
        /// Shared path for calls whose results are ignored. BeginPCall opens the call, the manager
        /// table is pushed first as self, then each argument in order, and PCall runs it before
        /// EndPCall finishes. For example, ShowUI("Bag", "") pushes manager, "Bag" and "" in that
        /// order. A call with no extra arguments still pushes the table.
        /// </summary>
        private static void CallFunction(LuaFunction func, params object[] args)
        {
            func.BeginPCall();
            func.Push(luaStoryManager);
            for (var i = 0; i < args.Length; ++i)
            {
                func.Push(args[i]);
            }
            func.PCall();
            func.EndPCall();
        }
    }
}
