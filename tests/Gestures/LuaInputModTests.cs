/*
 * Drives LuaInputMod with simulated mouse, touch and key input and checks which callbacks of a Lua
 * input table it calls. Each test builds an InputHost, whose constructor runs LUA_INPUT and hands
 * the input table to LuaInputMod. The callbacks copy their arguments into Lua globals, which the
 * test reads back from the state. Press and Release set the mouse button and run one frame each,
 * so a gesture is a sequence of frames. The tests cover a tap on an actor, the on-screen stick, a
 * swipe, a two-finger pinch and a held key.
 */
using System;
using LuaInterface;
using MUEngine;
using MUGame;
using MUGame.Functions;
using Tests.Actor;
using Tests.Engine;
using UnityEngine;
using Xunit;

namespace Tests.Gestures
{
    public class LuaInputModTests
    {
        /// <summary>
        /// Each callback stores what it gets in a global; r_stop starts as nil and counts the stick
        /// stops.
        /// </summary>
        private const string LUA_INPUT = @"
            input = {}
            function input:onClick(id, x, y, clickType) r_click = id; r_clickType = clickType end
            function input:onStickMove(degree, power) r_degree = degree; r_power = power end
            function input:onStickStop() r_stop = (r_stop or 0) + 1 end
            function input:onKeyPress(code) r_key = code end
            function input:onPinch(pinching, pinchIn, delta) r_pinchIn = pinchIn end
        ";

        // Engine, a Lua state holding the input table and LuaInputMod listening to it; torn down in
        // reverse, with the shared input objects and the pressed mouse and keys released.
        private sealed class InputHost : IDisposable
        {
            public readonly EngineTestHost Engine = new EngineTestHost();
            public readonly LuaState L = new LuaState();

            public InputHost()
            {
                L.DoString(LUA_INPUT);
                LuaInputMod.Instance().InitInput(L.GetTable("input"));
            }

            public void Dispose()
            {
                // Mouse, touches and keys are reset first so that no pressed state carries into
                // the next test.
                UnityEngine.Input.ResetInputAxes();
                LuaInputMod.Instance().Dispose();
                // a tap asks ARKitMgr for its camera, which makes the manager
                UnityEngine.Object.DestroyImmediate(GameObject.Find("ARKitMgr"));
                L.Dispose();
                Engine.Dispose();
            }
        }

        private static void Press(Vector2 pos)
        {
            UnityEngine.Input.SetMouse(pos, 0, true);
            EngineLoop.RunFrame();
        }

        private static void Release(Vector2 pos)
        {
            UnityEngine.Input.SetMouse(pos, 0, false);
            EngineLoop.RunFrame();
        }

        /// <summary>
        /// Touches are given the Moved phase, so each SetTouches call reads as fingers already down
        /// and moving.
        /// </summary>
        private static UnityEngine.Touch Finger(int id, float x, float y)
        {
            UnityEngine.Touch touch = new UnityEngine.Touch();
            touch.fingerId = id;
            touch.position = new Vector2(x, y);
            touch.phase = TouchPhase.Moved;
            return touch;
        }

        [Fact]
        public void TapOnAnActorCallsOnClickWithItsServerId()
        {
            using (InputHost host = new InputHost())
            {
                ActorTests.AddFiles(host.Engine);
                MUActorEntity actor = ActorTests.LoadedActor();
                actor.ServerID = "9001";
                // Bounds centred one unit up with size 2 span y 0 to 2, so the point one unit
                // above the actor's position is their centre.
                actor.Bound = new Bounds(new Vector3(0f, 1f, 0f), new Vector3(2f, 2f, 2f));
                MURoot.MUCamera.LookAt(actor);
                // Thirty frames let the camera settle on the actor before its screen point is
                // taken.
                EngineLoop.RunFrames(30);
                Vector2 onActor = MURoot.MUCamera.Camera.WorldToScreenPoint(actor.Position + Vector3.up);

                Press(onActor);
                Release(onActor);

                Assert.Equal("9001", host.L["r_click"]);
                // Lua numbers may come back as long or double, so they are converted before
                // comparing; a hit on the actor gives click type 1.
                Assert.Equal(1L, Convert.ToInt64(host.L["r_clickType"]));

                Press(Vector2.one);
                Release(Vector2.one);

                // Tapping near the screen corner hits no actor, and the test expects an empty id
                // with click type 0.
                Assert.Equal(string.Empty, host.L["r_click"]);
                Assert.Equal(0L, Convert.ToInt64(host.L["r_clickType"]));
            }
        }

        [Fact]
        public void PushingTheStickCallsOnStickMoveAndReleasingItCallsOnStickStopOnce()
        {
            using (InputHost host = new InputHost())
            {
                LuaInputMod.Instance().CreateMainStick();
                EngineLoop.RunFrame();
                // With a null camera the image's world position converts as a screen-space
                // overlay, giving the stick's centre in screen pixels.
                Vector2 center = RectTransformUtility.WorldToScreenPoint(null, InputManager.Inst.JoystickImage.rectTransform.position);

                Press(center);
                // Holding a point 100 pixels right of the centre for two frames is expected to
                // give 90 degrees and full power.
                Press(center + new Vector2(100f, 0f));
                Press(center + new Vector2(100f, 0f));

                Assert.Equal(90.0, Convert.ToDouble(host.L["r_degree"]), 1);
                Assert.Equal(1.0, Convert.ToDouble(host.L["r_power"]), 2);
                Assert.Null(host.L["r_stop"]);
                Assert.NotEqual(Vector3.zero, Common.GetStickDirection());

                Release(center + new Vector2(100f, 0f));
                // One extra frame runs after the release before checking that onStickStop ran once
                // and the stick direction returned to zero.
                EngineLoop.RunFrame();

                Assert.Equal(1L, Convert.ToInt64(host.L["r_stop"]));
                Assert.Equal(Vector3.zero, Common.GetStickDirection());
            }
        }

        [Fact]
        public void SwipeTurnsTheCameraAndPinchChangesItsDistance()
        {
            using (InputHost host = new InputHost())
            {
                Entity target = MURoot.Scene.AddEntity();
                EngineLoop.RunFrame();
                MURoot.MUCamera.LookAt(target);
                EngineLoop.RunFrames(30);
                float yaw = MURoot.MUCamera.Camera.transform.eulerAngles.y;

                // A 200-pixel horizontal drag over three frames is expected to turn the camera's
                // yaw.
                Press(new Vector2(600f, 300f));
                Press(new Vector2(700f, 300f));
                Press(new Vector2(800f, 300f));
                Release(new Vector2(800f, 300f));
                EngineLoop.RunFrames(10);

                Assert.NotEqual(yaw, MURoot.MUCamera.Camera.transform.eulerAngles.y, 1);

                // The camera takes a new distance only over ground its ray finds (layer 24, terrain).
                GameObject ground = new GameObject("terrain");
                ground.layer = 24;
                ground.AddComponent<BoxCollider>().size = new Vector3(200f, 1f, 200f);
                // The box's top face lies at y 0.
                ground.transform.position = new Vector3(0f, -0.5f, 0f);
                float radius = MURoot.MUCamera.Radius;
                // The fingers start 400 pixels apart and close to 300, a pinch in; the empty call
                // that follows ends the gesture.
                UnityEngine.Input.SetTouches(Finger(0, 400f, 300f), Finger(1, 800f, 300f));
                EngineLoop.RunFrame();
                UnityEngine.Input.SetTouches(Finger(0, 450f, 300f), Finger(1, 750f, 300f));
                EngineLoop.RunFrame();
                UnityEngine.Input.SetTouches();
                EngineLoop.RunFrame();

                Assert.Equal(true, host.L["r_pinchIn"]);
                Assert.NotEqual(radius, MURoot.MUCamera.Radius);
                UnityEngine.Object.DestroyImmediate(ground);
            }
        }

        [Fact]
        public void HoldingAKeyCallsOnKeyPressWithItsCode()
        {
            using (InputHost host = new InputHost())
            {
                UnityEngine.Input.SetKey(KeyCode.Space, true);
                EngineLoop.RunFrame();

                // onKeyPress receives the KeyCode's integer value while the key is held.
                Assert.Equal((long)KeyCode.Space, Convert.ToInt64(host.L["r_key"]));
            }
        }
    }
}
