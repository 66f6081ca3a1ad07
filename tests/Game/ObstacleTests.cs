/*
 * Checks how obstacle gates built from ObstacleConfig follow the hero's movement flags. The test
 * registers gates through ObstacleLua2CS and pushes the hero's flags with ChangePlayerFlag. It
 * runs frames so the gate prefab loads, then reads each gate's Animator state and visibility.
 * Gates are found by entity ID right after the hero's, and a finally block removes them so a
 * failed assertion leaves none in the shared scene.
 */
using MUEngine;
using MUGame;
using Tests.Engine;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    public class ObstacleTests
    {
        /// <summary>
        /// All gates share one prefab; SN identifies the gate, Flag is matched against the hero's
        /// flags, and HideWhenOpen makes an open gate hide instead of playing its open animation.
        /// </summary>
        private static ObstacleConfig Gate(int sn, int flag, bool hideWhenOpen)
        {
            ObstacleConfig config = new ObstacleConfig();
            config.SN = sn;
            config.Flag = flag;
            config.HideWhenOpen = hideWhenOpen;
            config.ResourceName = "gate.prefab";
            return config;
        }

        [Fact]
        public void GateOpensWhenTheHerosFlagsMatchAndClosesWhenTheyDont()
        {
            using (EngineTestHost host = new EngineTestHost())
            {
                host.AddFile("hero.bundle", "hero.prefab", "");
                host.AddFile("gate.bundle", "gate.prefab", "");
                RuntimeAnimatorController controller = new RuntimeAnimatorController();
                controller.AddState("gate_open", null);
                controller.AddState("gate_close", null);
                // The Animator goes on the bundle's prefab asset, so each gate instance made from
                // it carries a controller with the gate_open and gate_close states the assertions
                // look for.
                EngineTestHost.BundleAsset("gate.bundle", "gate.prefab").AddComponent<Animator>().runtimeAnimatorController = controller;
                MUActorEntity hero = MURoot.Scene.AddActor("hero.prefab");
                EngineLoop.RunFrames(3);
                try
                {
                    // the hero's flags are set before the gates load: the last flag waits for the load
                    hero.SetMoveFlags(2);
                    ObstacleLua2CS.AddObstacle(Gate(1, 6, false));
                    ObstacleLua2CS.AddObstacle(Gate(2, 4, true));
                    // This reuses SN 1, and Added(hero, 2) below expects no third actor, so a
                    // config with an SN already in use adds no gate.
                    ObstacleLua2CS.AddObstacle(Gate(1, 1, true));
                    ObstacleLua2CS.ChangePlayerFlag(hero);
                    EngineLoop.RunFrames(5);

                    MUActorEntity animated = Added(hero, 0);
                    MUActorEntity hiding = Added(hero, 1);
                    Assert.Null(Added(hero, 2));
                    // With flags 2, gate 1's flag 6 shares bit 2 and plays gate_open, while gate
                    // 2's flag 4 shares no bit, so it stays shown.
                    Assert.True(animated.Visible);
                    Assert.True(animated.GameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("gate_open"));
                    Assert.True(hiding.Visible);

                    // Flags 4 | 8 = 12 share bit 4 with both gates, so gate 1 stays open and gate
                    // 2 hides; no frame runs between ChangePlayerFlag and these checks.
                    hero.SetMoveFlags(4 | 8);
                    ObstacleLua2CS.ChangePlayerFlag(hero);
                    Assert.True(animated.GameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("gate_open"));
                    Assert.False(hiding.Visible);

                    // Flags 1 share no bit with 6 or 4, so gate 1 turns to gate_close and gate 2
                    // shows again.
                    hero.SetMoveFlags(1);
                    ObstacleLua2CS.ChangePlayerFlag(hero);
                    Assert.True(animated.GameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("gate_close"));
                    Assert.True(hiding.Visible);
                }
                finally
                {
                    ObstacleLua2CS.RemoveAllObstacles();
                }
                // One frame runs before the check, and the removed gate's entity is expected gone
                // after it.
                EngineLoop.RunFrame();
                Assert.Null(Added(hero, 0));
            }
        }

        // Gates are the actors added after the hero, in order.
        private static MUActorEntity Added(MUActorEntity hero, int index)
        {
            return MURoot.Scene.GetEntityByID(hero.ID + 1 + index) as MUActorEntity;
        }
    }
}
