/*
 * Checks the engine's core managers after MURoot.Start, each test on its own EngineTestHost with a
 * temporary folder of bundles. The tests cover the player loop's frame count and timers, and scene
 * loads with a navmesh read from a text file. They also cover entity loading, movement,
 * visibility, attachments and ray picking, the camera's follow and pinch, and sounds grouped by
 * type. Files are written to the host before the code that loads them runs. Loading and destroying
 * take effect only after EngineLoop runs frames, so each test advances frames before it asserts on
 * the result.
 */
using System.Collections.Generic;
using MUEngine;
using MUEngine.Implement;
using UnityEngine;
using Xunit;

namespace Tests.Engine
{
    public class EngineCoreTests
    {
        [Fact]
        public void StartCreatesTheManagersAndThePlayerLoopTicksThem()
        {
            using (EngineTestHost host = new EngineTestHost())
            {
                Assert.NotNull(MURoot.Scene);
                Assert.NotNull(MURoot.MUCamera.Camera);
                Assert.NotNull(MURoot.MUAudioMgr.GetListnerObj3d());
                Assert.NotNull(MURoot.MUQualityMgr);
                Assert.NotNull(MURoot.ResMgr);
                long frame = MURoot.FrameNum;
                Entity e = MURoot.Scene.AddEntity();
                // A 0.2-second timer; the ten frames below run past it, so the entity is gone by
                // the last assertion.
                e.AutoDestory(0.2f);

                // Afterwards the start callback has set Ready, and FrameNum has grown by exactly
                // ten.
                EngineLoop.RunFrames(10);

                Assert.True(host.Ready);
                Assert.Equal(frame + 10, MURoot.FrameNum);
                Assert.True(MURoot.RealTime.DeltaTime > 0f);
                Assert.Null(MURoot.Scene.GetEntityByID(e.ID));
            }
        }

        [Fact]
        public void LoadSceneWithANavmeshFromABundleFolderRaisesOnEnterScene()
        {
            using (EngineTestHost host = new EngineTestHost())
            {
                // A navmesh as text in a bundle folder. The assertions below check height,
                // position flags, walkability and paths against it; points far out, at x 60 or 80,
                // are neither walkable nor reachable.
                host.AddFile("nav_town.bundle", "town_nav.bytes", "-50 -50 50 50 2 1\n10 10 20 20 0.5 2");
                GameObject terrain = new GameObject("terrain");
                // The terrain object survives the scene loads below; StopEngine finds it by name
                // and destroys it.
                Object.DontDestroyOnLoad(terrain);
                List<string> entered = new List<string>();
                // Records each scene's name as it is entered, in order.
                MURoot.Scene.OnEnterSceneWithName = name => entered.Add(name);

                MURoot.Scene.LoadScene("town", "town_nav");
                // Three frames let the scene and its navmesh finish loading before they are
                // queried.
                EngineLoop.RunFrames(3);

                Assert.Equal(new[] { "town" }, entered);
                Assert.Equal(2f, MURoot.Scene.GetHeight(new Vector3(0f, 10f, 0f)), 3);
                Assert.Equal(3, MURoot.Scene.GetPositionFlags(new Vector3(15f, 0f, 15f)));
                Assert.False(MURoot.Scene.IsPositionWalkable(1, new Vector3(60f, 0f, 0f)));
                List<Vector3> path;
                // Two path points come back, and the last is lifted to the navmesh height of 2 at
                // its x and z.
                Assert.Equal(2, MURoot.Scene.GetPath(new Vector3(-10f, 0f, 0f), new Vector3(10f, 0f, 5f), out path));
                Assert.Equal(new Vector3(10f, 2f, 5f), path[1]);
                Assert.Equal(0, MURoot.Scene.GetPath(Vector3.zero, new Vector3(80f, 0f, 0f), out path));

                // Leaving a scene unloads its navmesh: a new scene on the same one loads it again,
                // and so does a scene left without one.
                MURoot.Scene.LoadScene("village", "town_nav");
                EngineLoop.RunFrames(3);
                Assert.Equal(2f, MURoot.Scene.GetHeight(new Vector3(0f, 10f, 0f)), 3);
                MURoot.Scene.LoadScene("field");
                // Both loads are requested with no frame between them, and "field" is entered only
                // once, with the navmesh loaded again.
                MURoot.Scene.LoadScene("field", "town_nav");
                EngineLoop.RunFrames(3);
                Assert.Equal(2f, MURoot.Scene.GetHeight(new Vector3(0f, 10f, 0f)), 3);
                Assert.Equal(new[] { "town", "village", "field" }, entered);

                // Asked for again while its load is pending, a scene is entered once, when it is in.
                MURoot.Scene.LoadScene("town");
                // This request comes while the first is still pending, so the count stays at three
                // until frames run.
                MURoot.Scene.LoadScene("town");
                Assert.Equal(3, entered.Count);
                EngineLoop.RunFrames(3);
                Assert.Equal(new[] { "town", "village", "field", "town" }, entered);
            }
        }

        [Fact]
        public void AddedEntityLoadsMovesHidesTakesAnAttachmentAndIsPickedThroughItsBound()
        {
            using (EngineTestHost host = new EngineTestHost())
            {
                host.AddFile("x.bundle", "x.prefab", "");
                host.AddFile("x.bundle", "sword.prefab", "");
                bool loaded = false;
                // An entity with a prefab has no GameObject until its resource loads over the next
                // frames.
                Entity e = MURoot.Scene.AddEntity("x.prefab");
                e.OnLoadResource += () => loaded = true;
                // A position set before the load is applied to the object once it exists; after
                // that, setting the position moves the object directly.
                e.Position = new Vector3(5f, 0f, 5f);
                Assert.Null(e.GameObject);

                EngineLoop.RunFrames(2);

                Assert.True(loaded);
                Assert.Equal(new Vector3(5f, 0f, 5f), e.GameObject.transform.position);
                e.Position = new Vector3(1f, 0f, 2f);
                Assert.Equal(new Vector3(1f, 0f, 2f), e.GameObject.transform.position);
                e.Visible = false;
                // Hiding the entity deactivates its GameObject.
                Assert.False(e.GameObject.activeSelf);
                e.Visible = true;

                // The attachment loads like any entity and is parented under the owner's
                // transform.
                Entity sword = e.AddAttach("sword.prefab", "");
                EngineLoop.RunFrames(2);
                Assert.Same(e.GameObject.transform, sword.GameObject.transform.parent);
                Assert.Same(sword, e.GetAttchById(sword.ID));

                // Picking tests rays against this bound: the ray at the entity's x of 1 passes
                // through it, and the ray at x 4 misses it.
                e.SetBound(1f, 2f, 1f, -1);
                Ray hit = new Ray(new Vector3(1f, 1f, -10f), Vector3.forward);
                Ray miss = new Ray(new Vector3(4f, 1f, -10f), Vector3.forward);
                Assert.Same(e, MURoot.Scene.PickupNearestEntity(hit));
                Assert.Null(MURoot.Scene.PickupNearestEntity(miss));

                // Kept so its destruction can be checked, with == because Unity's equality reports
                // a destroyed object as null.
                GameObject go = e.GameObject;
                MURoot.Scene.DelEntity(e);
                EngineLoop.RunFrame();
                Assert.True(go == null);
                // Deleting the owner also removes its attachment from the scene.
                Assert.Null(MURoot.Scene.GetEntityByID(sword.ID));
            }
        }

        [Fact]
        public void CameraLooksAtAnEntityAndFollowsItAtTheSameDistance()
        {
            using (EngineTestHost host = new EngineTestHost())
            {
                Entity e = MURoot.Scene.AddEntity();
                EngineLoop.RunFrame();
                MUCamera cam = MURoot.MUCamera;
                cam.LookAt(e);
                // Sixty frames let the camera settle before its distance to the target is
                // measured.
                EngineLoop.RunFrames(60);
                Vector3 before = cam.Camera.transform.position;
                float distance = Vector3.Distance(before, e.Position);

                e.Position = new Vector3(10f, 0f, 0f);
                EngineLoop.RunFrames(60);

                Assert.Same(e, cam.LookAtTarget);
                // Moving the target 10 units on x moves the camera by the same amount, within one
                // decimal place, and keeps the distance within two.
                Assert.Equal(before.x + 10f, cam.Camera.transform.position.x, 1);
                Assert.Equal(distance, Vector3.Distance(cam.Camera.transform.position, e.Position), 2);

                // A pinch changes the distance only over ground the camera's ray finds (layer 24, terrain).
                GameObject ground = new GameObject("terrain");
                // A 200 by 1 by 200 box centred at y -0.5 has its top face at y 0, so the camera's
                // ray finds ground on the terrain layer.
                ground.layer = 24;
                ground.AddComponent<BoxCollider>().size = new Vector3(200f, 1f, 200f);
                ground.transform.position = new Vector3(0f, -0.5f, 0f);
                float radius = cam.Radius;
                // A pinch runs start, move and end in that order; a move of 100 widens the radius.
                cam.Pinch();
                cam.PinchIn(100f);
                cam.PinchEnd();
                Assert.NotEqual(radius, cam.Radius);
                Assert.True(cam.Radius > radius);
            }
        }

        [Fact]
        public void SoundsPlayWithTheirTypeVolumeAndStopAudioByTypeStopsThem()
        {
            using (EngineTestHost host = new EngineTestHost())
            {
                host.AddFile("sound.bundle", "bgm.ogg", "");
                host.AddFile("sound.bundle", "hit.ogg", "");
                MUAudioMgr audio = MURoot.MUAudioMgr;
                // The BGM type volume; the check below finds it applied on top of the sound's own
                // volume of 1, giving half of the maximum.
                audio.BgmVolume = 0.5f;
                GameObject owner = new GameObject("owner");

                AudioSource bgm = audio.AddMainSound("bgm.ogg", true, false, AudioType.AUDIO_TYPE_BGM, true, true);
                // Looping keeps both sounds playing across the frames below.
                bgm.loop = true;
                AudioSource hit = audio.AddSound("hit.ogg", owner, true, true, AudioType.AUDIO_TYPE_EFFECT, true, true);
                hit.loop = true;
                // Two frames let both sound files load and start playing.
                EngineLoop.RunFrames(2);
                audio.SetSoundVolume(bgm, 1f);

                Assert.True(bgm.isPlaying && hit.isPlaying);
                Assert.Equal(0.5f * EngineDelegate.MaxBGMVolume, bgm.volume, 3);
                Assert.Equal(2, audio.CurAudioNum);

                // Only the BGM sound stops; the effect keeps playing and is still counted.
                audio.StopAudioByType(AudioType.AUDIO_TYPE_BGM);
                Assert.False(bgm.isPlaying);
                Assert.True(hit.isPlaying);
                Assert.Equal(1, audio.GetSoundCount(AudioType.AUDIO_TYPE_EFFECT));
                // Switching effects off makes the effect type's volume zero.
                audio.SwitchEffect = false;
                Assert.Equal(0f, audio.GetVolumeByType(AudioType.AUDIO_TYPE_EFFECT));
                // The owner is a plain object made by the test, so the test destroys it itself.
                Object.DestroyImmediate(owner);
            }
        }
    }
}
