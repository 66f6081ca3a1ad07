using LuaInterface;

/// <summary>
/// Registers every wrap with a Lua state, each under the module of its type's namespace: the
/// global table, MUEngine, MUGame, MUModule.Story and Utils. Base classes are linked by the wraps
/// themselves (BeginClass names the base), so the order inside a module does not matter.
/// </summary>
public static class LuaBinder
{
    public static void Bind(LuaState L)
    {
        L.BeginModule(null);
        AnimationCurveUtilWrap.Register(L);
        CommonUseSDKWrap.Register(L);
        DWrap.Register(L);
        L.BeginModule("MUEngine");
        MUEngine_EntityWrap.Register(L);
        MUEngine_MUActorEntityWrap.Register(L);
        MUEngine_MUAudioMgrWrap.Register(L);
        MUEngine_MUBaseSceneWrap.Register(L);
        MUEngine_MUCameraInstAgentWrap.Register(L);
        MUEngine_MUCameraWrap.Register(L);
        MUEngine_MUGameSceneWrap.Register(L);
        L.EndModule();
        L.BeginModule("MUGame");
        MUGame_GameImageTweenWrap.Register(L);
        MUGame_GameTextureWrap.Register(L);
        MUGame_GameToggleButtonWrap.Register(L);
        MUGame_ICommonListItemUIWrap.Register(L);
        MUGame_IGameChatUIWrap.Register(L);
        MUGame_LocationParseWrap.Register(L);
        MUGame_LuaAliyunWrap.Register(L);
        MUGame_LuaMsgHandlerWrap.Register(L);
        MUGame_ManualControlCameraModWrap.Register(L);
        MUGame_MMUToolWrap.Register(L);
        MUGame_MUModuleWrap.Register(L);
        L.EndModule();
        L.BeginModule("MUModule");
        L.BeginModule("Story");
        MUModule_Story_DialogInfoWrap.Register(L);
        MUModule_Story_JsonObjectWrap.Register(L);
        MUModule_Story_LHStoryConfigWrap.Register(L);
        MUModule_Story_PortraitInfoWrap.Register(L);
        MUModule_Story_StoryConfigWrap.Register(L);
        L.EndModule();
        L.EndModule();
        L.BeginModule("Utils");
        Utils_SysUtilWrap.Register(L);
        L.EndModule();
        L.EndModule();
    }
}
