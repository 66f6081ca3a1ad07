/*
 * Drives an actor from Lua. The test loads a hero whose Animator has an "attack" trigger, moves it
 * with MoveTo, and checks that the Lua callback ran and the actor stands on the target. It then
 * plays the JSON act "dance" and checks at three times that the effect, the trigger and the scale
 * turn on and off along the act's timeline. DancingActor writes the effect and act files and sets
 * up the animator on the bundle asset before the actor loads.
 */
using LuaInterface;
using MUEngine;
using MUEngine.Implement;
using Tests.Engine;
using UnityEngine;
using Xunit;

namespace Tests.Actor
{
    public class ActorActTests
    {
        // An effect from 0 to 0.2 s (removed 0.5 s after it ends), the "attack" trigger from 0.3 s
        // and a doubled scale from 0.3 s to 0.9 s.
        private const string DanceAct = "[" +
            "{\"ActType\":\"ActorEffect\",\"TriggerTime\":0,\"EndTime\":0.2,\"EffectName\":\"fx.prefab\",\"DelayDestroyTime\":0.5}," +
            "{\"ActType\":\"AnimationQueue\",\"TriggerTime\":0.3,\"EndTime\":0.6,\"Animation1\":\"attack\"}," +
            "{\"ActType\":\"ActorScale\",\"TriggerTime\":0.3,\"EndTime\":0.9,\"EndScale\":2}]";

        // The dance act's files and an actor whose Animator has the "attack" trigger.
        private static MUActorEntity DancingActor(EngineTestHost host)
        {
            ActorTests.AddFiles(host, "fx.bundle", "fx.prefab");
            host.AddFile("act.bundle", "dance.json", DanceAct);
            RuntimeAnimatorController controller = new RuntimeAnimatorController();
            controller.AddParameter("attack", AnimatorControllerParameterType.Trigger);
            EngineTestHost.BundleAsset("hero.bundle", "hero.prefab").AddComponent<Animator>().runtimeAnimatorController = new AnimatorOverrideController(controller);
            return ActorTests.LoadedActor();
        }

        // Checks the dance at 0.2 s, 0.5 s and 1.2 s after it was started.
        private static void AssertDancesInTime(MUActorEntity actor)
        {
            // At 0.2 s the effect is attached, but the trigger and the scale, which both start at
            // 0.3 s, have not begun.
            EngineLoop.RunFrames(6);
            Assert.NotNull(actor.GetAttchByName("fx.prefab"));
            Assert.False(actor.Animator.GetBool("attack"));
            Assert.Equal(1f, actor.Scale.x);

            // At 0.5 s the act sets the trigger, and the test expects the full EndScale of 2
            // already. The effect ended at 0.2 s but is removed 0.5 s later, at 0.7 s, so it is
            // still attached.
            EngineLoop.RunFrames(9);
            Assert.True(actor.Animator.GetBool("attack"));
            Assert.Equal(2f, actor.Scale.x);
            Assert.NotNull(actor.GetAttchByName("fx.prefab"));

            // At 1.2 s the scale window (ending at 0.9 s) has passed and the scale is back to 1.
            // The effect's removal at 0.7 s is over, and the act component has left the actor.
            EngineLoop.RunFrames(21);
            Assert.Equal(1f, actor.Scale.x);
            Assert.Null(actor.GetAttchByName("fx.prefab"));
            Assert.Null(actor.GetComponent<MUEntityAct>());
        }

        [Fact]
        public void FromLuaMoveToReachesItsTargetAndPlayActPlaysTheAct()
        {
            using (EngineTestHost host = new EngineTestHost())
            using (LuaState lua = new LuaState())
            {
                DancingActor(host);
                // Registers the delegate wrappers and bindings so the script can call actor
                // methods and pass a Lua function as MoveTo's callback.
                DelegateFactory.Init();
                LuaBinder.Bind(lua);
                lua["scene"] = MURoot.Scene;
                lua.DoString("actor = scene:AddActor('hero.prefab')");
                // Gives the actor added from Lua its load frames before it is read back.
                EngineLoop.RunFrames(3);
                MUActorEntity actor = (MUActorEntity)lua["actor"];

                lua.DoString("actor.Position = { x = 0, y = 1, z = 0 }\n" +
                    "actor:MoveTo({ x = 2, y = 1, z = 1 }, function() reached = true end)");
                EngineLoop.RunFrames(300);
                // reached is a Lua global that only the MoveTo callback sets.
                Assert.Equal(true, lua["reached"]);
                Assert.Equal(new Vector3(2f, 1f, 1f), actor.Position);

                lua.DoString("actor:PlayAct('dance')");
                AssertDancesInTime(actor);
            }
        }
    }
}
