/*
 * Checks that Lua can reach the scene, the camera and the audio manager through the bindings. A
 * script adds an entity, moves it, points the camera at it and starts a main sound of type 20. The
 * test then finds the entity by its ID, sees it as the camera's target, and sees the sound playing
 * until StopAudioByType(20) stops it.
 */
using LuaInterface;
using MUEngine;
using UnityEngine;
using Xunit;

namespace Tests.Engine
{
    public class EngineLuaTests
    {
        [Fact]
        public void LuaReachesTheSceneTheCameraAndTheAudioManager()
        {
            using (EngineTestHost host = new EngineTestHost())
            using (LuaState lua = new LuaState())
            {
                host.AddFile("sound.bundle", "bgm.ogg", "");
                LuaBinder.Bind(lua);
                lua["scene"] = MURoot.Scene;
                lua["camera"] = MURoot.MUCamera;
                lua["audio"] = MURoot.MUAudioMgr;
                lua.DoString("e = scene:AddEntity()\n" +
                    "e.Position = { x = 4, y = 0, z = 0 }\n" +
                    "camera:LookAt(e)\n" +
                    "bgm = audio:AddMainSound('bgm.ogg', true, false, 20, true, true)");
                // The script returns the AudioSource, so the test can read its state from C#.
                AudioSource bgm = (AudioSource)lua["bgm"];
                bgm.loop = true;
                EngineLoop.RunFrames(60);
                Entity e = (Entity)lua["e"];

                Assert.Same(e, MURoot.Scene.GetEntityByID(e.ID));
                Assert.Same(e, MURoot.MUCamera.LookAtTarget);
                Assert.True(bgm.isPlaying);
                lua.DoString("audio:StopAudioByType(20)");
                Assert.False(bgm.isPlaying);
            }
        }
    }
}
