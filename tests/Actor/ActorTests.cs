/*
 * Covers an actor's life in a flat test scene. It tests loading, the callback fired after all
 * parts load, turning heads from Lua toward a bone of another entity, and movement along a path,
 * by slerp, on a ballistic curve and by jump. AddFiles writes the shared ground and hero files
 * plus each test's bundle/file pairs into the host's folder. LoadedActor then loads the flat
 * scene, adds the hero and runs three frames so the returned actor has loaded. Other test classes
 * reuse both helpers.
 */
using System.Collections.Generic;
using LuaInterface;
using MUEngine;
using Tests.Engine;
using UnityEngine;
using Xunit;

namespace Tests.Actor
{
    public class ActorTests
    {
        // Bundle folders with a flat walkable ground (a 100 x 100 navmesh at height 1), the actor
        // "hero.prefab" and the test's own files (bundle/file pairs), written before the first lookup.
        internal static void AddFiles(EngineTestHost host, params string[] bundleFiles)
        {
            host.AddFile("nav_flat.bundle", "flat_nav.bytes", "-50 -50 50 50 1 1");
            host.AddFile("hero.bundle", "hero.prefab", "");
            // Steps through the arguments two at a time as bundle then file, so callers pass an
            // even count.
            for (int i = 0; i < bundleFiles.Length; i += 2)
            {
                host.AddFile(bundleFiles[i], bundleFiles[i + 1], "");
            }
        }

        internal static MUActorEntity LoadedActor()
        {
            EngineTestHost.LoadFlatScene();
            MUActorEntity actor = MURoot.Scene.AddActor("hero.prefab");
            // Three frames let the asynchronous actor load finish before the caller uses it.
            EngineLoop.RunFrames(3);
            return actor;
        }

        [Fact]
        public void ActorLoadsAndOnLoadedAllElementsFiresAfterAPartLoads()
        {
            using (EngineTestHost host = new EngineTestHost())
            {
                AddFiles(host, "body.bundle", "body.prefab");
                MUActorEntity actor = LoadedActor();
                int all = 0;
                // Set after the actor has loaded, so the count only sees the part added below.
                actor.OnLoadedAllElements = () => all++;
                Assert.NotNull(actor.GameObject);

                actor.AddPlayerComponent((int)EPlayerElement.BodyElement, "body.prefab");
                // The part loads over later frames, so nothing has fired yet.
                Assert.Equal(0, all);
                EngineLoop.RunFrames(5);

                Assert.Equal(1, all);
            }
        }

        [Fact]
        public void HeadFaceToTargetFromLuaTurnsTheHeadOfALoadedActorAndOfOneStillLoading()
        {
            using (EngineTestHost host = new EngineTestHost())
            using (LuaState lua = new LuaState())
            {
                AddFiles(host, "horse.bundle", "horse.prefab");
                // Gives the hero prefab a child named "Bip01 Head", the bone both scripts turn.
                new GameObject("Bip01 Head").transform.SetParent(EngineTestHost.BundleAsset("hero.bundle", "hero.prefab").transform, false);
                GameObject look = new GameObject("t_look");
                look.transform.SetParent(EngineTestHost.BundleAsset("horse.bundle", "horse.prefab").transform, false);
                // The look target sits 5 units along +x from the horse's origin.
                look.transform.localPosition = new Vector3(5f, 0f, 0f);
                LuaBinder.Bind(lua);
                lua["scene"] = MURoot.Scene;
                lua["hero"] = LoadedActor();
                lua["horse"] = MURoot.Scene.AddEntity("horse.prefab");
                EngineLoop.RunFrames(3);

                // The scripts put an actor in the scene's late update, where its head turns.
                lua.DoString("hero:HeadFaceToTarget('Bip01 Head', horse:FindBone('t_look'))\n" +
                    "late = scene:AddActor('hero.prefab')\n" +
                    "late:HeadFaceToTarget('Bip01 Head', horse:FindBone('t_look'))\n" +
                    "scene:AddLateUpdatComponet(hero)\n" +
                    "scene:AddLateUpdatComponet(late)");
                // The late actor is only added here and loads over these same frames, yet its turn
                // is expected to apply too.
                EngineLoop.RunFrames(3);

                // Facing +x, the rig's head bone points its up axis at the target.
                foreach (string name in new[] { "hero", "late" })
                {
                    Vector3 up = ((Entity)lua[name]).FindBone("Bip01 Head").up;
                    // A dot of 1 with +x, to three decimals, means the head's up axis points along
                    // +x.
                    Assert.Equal(1f, Vector3.Dot(up, Vector3.right), 3);
                }
            }
        }

        [Fact]
        public void MoveToAlongAPathReachesTheEndAndCallsOnReach()
        {
            using (EngineTestHost host = new EngineTestHost())
            {
                AddFiles(host);
                MUActorEntity actor = LoadedActor();
                bool reached = false;
                actor.Position = new Vector3(0f, 1f, 0f);

                // The path starts at the actor's own position and must end exactly on its last
                // point.
                actor.MoveTo(new List<Vector3> { new Vector3(0f, 1f, 0f), new Vector3(1f, 1f, 0f), new Vector3(1f, 1f, 1f) }, () => reached = true);
                EngineLoop.RunFrames(400);

                Assert.True(reached);
                Assert.Equal(new Vector3(1f, 1f, 1f), actor.Position);
            }
        }

        [Fact]
        public void MoveSlerpMoveCurveAndStartJumpEndAtTheirTargets()
        {
            using (EngineTestHost host = new EngineTestHost())
            {
                AddFiles(host);
                MUActorEntity actor = LoadedActor();
                actor.Position = new Vector3(0f, 1f, 0f);
                bool slerped = false;
                actor.MoveSlerp(new Vector3(2f, 1f, 0f), 0.5f, () => slerped = true);
                EngineLoop.RunFrames(100);
                Assert.True(slerped);
                Assert.Equal(new Vector3(2f, 1f, 0f), actor.Position);

                // up at 5 m/s under 10 m/s2 lands after 1 s, 1 m further along x
                bool curved = false;
                // The curve starts where the slerp ended (x 2), so one second at 1 along x ends at
                // x 3. The rise 5·1 − ½·10·1² = 0 returns y to 1.
                actor.MoveCurve(new Vector3(1f, 5f, 0f), new Vector3(0f, -10f, 0f), 5f, () => curved = true);
                EngineLoop.RunFrames(200);
                Assert.True(curved);
                Assert.Equal(3f, actor.Position.x, 1);
                Assert.Equal(1f, actor.Position.y, 1);

                // An actor standing in the way is reported once as the jump passes it.
                MUActorEntity other = MURoot.Scene.AddActor("hero.prefab");
                EngineLoop.RunFrames(3);
                // The other actor stands 0.5 ahead along z, inside the jump's path; both get
                // radius 0.5 and bounds so they can touch.
                other.Position = actor.Position + new Vector3(0f, 0f, 0.5f);
                other.CollisionRadius = actor.CollisionRadius = 0.5f;
                other.SetBound(1f, 2f, 1f, -1);
                actor.SetBound(1f, 2f, 1f, -1);
                List<Entity> hits = new List<Entity>();
                Vector3 landed = Vector3.zero;
                // The jump starts from z 0 and heads along +z, so landing between 0.8 and 1.1 on z
                // is expected. Only the landing and collision callbacks are supplied.
                actor.StartJump(5f, -10f, 1f, Vector3.forward, null, pos => landed = pos, (e, state) => hits.Add(e));
                EngineLoop.RunFrames(200);
                Assert.Equal(1f, landed.y, 1);
                Assert.InRange(landed.z, 0.8f, 1.1f);
                // The list holding exactly one entry shows the actor was reported once, not every
                // frame of contact.
                Assert.Equal(new List<Entity> { other }, hits);
            }
        }
    }
}
