/*
 * Registers the game's modules with the ModuleMgr singleton in one fixed sequence, passing shared
 * Instance objects for some modules and newly constructed objects for the others.
 */
using MUGame.Story;
using Utils;

namespace MUGame
{
    internal static class ModuleFactory
    {
        public static void CreateModules()
        {
            //主游戏模块
            ModuleMgr moduleMgr = ModuleMgr.Instance;
 
            moduleMgr.AddModule(NetMod.Instance);
            moduleMgr.AddModule(new PreLoadMod());
            moduleMgr.AddModule(new ShaderMod());
            moduleMgr.AddModule(TimerMod.Instance);
            moduleMgr.AddModule(new TaskMod());
            moduleMgr.AddModule(new EffectCameraMod());
            moduleMgr.AddModule(StoryClientProxy.Instance);
            moduleMgr.AddModule(new GuideMod());
            moduleMgr.AddModule(GameMod.Instance);
            moduleMgr.AddModule(new ManualControlCameraMod());
            // LuaInputMod gives out its shared object through an Instance() method rather than a
            // property.
            moduleMgr.AddModule(LuaInputMod.Instance());
            moduleMgr.AddModule(WeatherSysMod.Instance);
        }
    }
}
