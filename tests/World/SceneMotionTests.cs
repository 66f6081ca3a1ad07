/*
 * One test drives scene motion. It first checks a turning mill, a lift swinging along its axis and
 * a FollowTarget camera built from plain GameObjects, all destroyed in a finally before the host
 * starts. It then runs an AnimalBehaviour deer in an EngineTestHost flat scene. There the entity
 * the MURoot camera looks at is what the deer reacts to, so moving that entity next to the deer
 * sets off its flee, death and revive. Near compares vectors to within 1e-3.
 */
using System.Collections.Generic;
using MUEngine;
using Tests.Actor;
using Tests.Engine;
using UnityEngine;
using Xunit;

namespace Tests.World
{
    public class SceneMotionTests
    {
        private static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual);
        }

        [Fact]
        public void BuildingsTurnAndSwing_FollowCameraOrbitsAndZooms_AnimalWalksItsLoopAndFleesItsTarget()
        {
            GameObject mill = new GameObject("mill");
            BuildingRotate rotate = mill.AddComponent<BuildingRotate>();
            rotate.axis = Vector3.up;
            // 90 degrees per second for 30 frames, one second, is a quarter turn about y that
            // takes forward from +z to +x.
            rotate.speed = 90f;
            GameObject lift = new GameObject("lift");
            lift.transform.position = new Vector3(5f, 0f, 0f);
            BuildingUpDown upDown = lift.AddComponent<BuildingUpDown>();
            upDown.axis = new Vector3(0f, 2f, 0f);
            GameObject hero = new GameObject("hero");
            hero.transform.position = new Vector3(10f, 0f, 0f);
            GameObject cam = new GameObject("cam");
            cam.AddComponent<Camera>();
            FollowTarget follow = cam.AddComponent<FollowTarget>();
            follow.target = hero;
            try
            {
                EngineLoop.RunFrames(30);
                Assert.Equal(1f, Vector3.Dot(mill.transform.forward, Vector3.right), 3);
                // After one second the lift is halfway up its 2-unit axis, at y 1.
                Near(new Vector3(5f, 1f, 0f), lift.transform.position);
                // Distance 7 at pitch -45 behind (-z) the focus 2 above the target.
                Near(new Vector3(10f, 2f + 4.9497f, -4.9497f), cam.transform.position);
                // 4.9497 is 7 × cos 45°, and the forward (0, -1, 1) looks down 45° along +z at the
                // focus.
                Assert.Equal(1f, Vector3.Dot(cam.transform.forward, new Vector3(0f, -1f, 1f).normalized), 3);

                // A negative scroll zooms out: after 90 frames the distance to the focus (10, 2,
                // 0) is 8 instead of 7.
                Input.SetAxis("Mouse ScrollWheel", -1f);
                EngineLoop.RunFrames(90);
                // Up to the end of its swing at 2 s, then back down through the start (within a frame's step).
                Assert.InRange(lift.transform.position.y, 0f, 0.04f);
                Assert.Equal(8f, Vector3.Distance(cam.transform.position, new Vector3(10f, 2f, 0f)), 2);
            }
            finally
            {
                Object.DestroyImmediate(mill);
                Object.DestroyImmediate(lift);
                Object.DestroyImmediate(hero);
                Object.DestroyImmediate(cam);
            }

            using (EngineTestHost host = new EngineTestHost())
            {
                ActorTests.AddFiles(host);
                EngineTestHost.LoadFlatScene();
                Entity threat = MURoot.Scene.AddEntity();
                threat.Position = new Vector3(40f, 1f, 40f);
                EngineLoop.RunFrame();
                // The threat starts far off at (40, 1, 40), so the deer first walks its path
                // undisturbed.
                MURoot.MUCamera.LookAt(threat);

                GameObject deer = new GameObject("deer");
                deer.transform.position = new Vector3(0f, 1f, 0f);
                Animation anim = deer.AddComponent<Animation>();
                anim.AddClip(new AnimationClip(), "walk");
                anim.AddClip(new AnimationClip(), "stand");
                AnimalBehaviour animal = deer.AddComponent<AnimalBehaviour>();
                animal.pathList = new List<Vector3> { new Vector3(0f, 1f, 0f), new Vector3(6f, 1f, 0f) };
                // No random offset and no standing pause keep the walk on the two path points, and
                // dieActionCount 1 makes the first startle reach the limit.
                animal.randomMoveRange = 0f;
                animal.standMinTime = 0f;
                animal.standMaxTime = 0f;
                animal.alertAngle = 0f;
                animal.dieActionCount = 1;
                animal.reviveTime = 1f;
                try
                {
                    // Walks the loop 0 -> 6 -> 0 on the ground at speed 2.
                    float maxX = 0f;
                    // 300 frames is 10 s, and 6 units at speed 2 take 3 s, so the deer reaches x 6
                    // while y and z never leave the path.
                    for (int i = 0; i < 300; i++)
                    {
                        EngineLoop.RunFrame();
                        maxX = Mathf.Max(maxX, deer.transform.position.x);
                        Assert.Equal(1f, deer.transform.position.y, 3);
                        Assert.Equal(0f, deer.transform.position.z, 3);
                    }
                    Assert.Equal(6f, maxX, 3);

                    // The camera's target comes close: it runs 3 s at speed 4 straight away, then
                    // (at its startle limit) lies dead out of the way until it revives where it began.
                    Vector3 from = deer.transform.position;
                    // One frame with the threat 1 unit behind on -z is enough to set it off; the
                    // threat is then moved away again.
                    threat.Position = from - new Vector3(0f, 0f, 1f);
                    EngineLoop.RunFrame();
                    threat.Position = new Vector3(40f, 1f, 40f);
                    List<Vector3> seen = new List<Vector3>();
                    for (int i = 0; i < 150; i++)
                    {
                        EngineLoop.RunFrame();
                        seen.Add(deer.transform.position);
                    }
                    int dead = seen.FindIndex(p => p == new Vector3(500f, -100f, 500f));
                    // The last frame before the dead position is 3 s × 4 = 12 units along +z from
                    // where it began, directly away from the threat.
                    Assert.Equal(from.z + 12f, seen[dead - 1].z, 3);
                    Assert.Equal(from.x, seen[dead - 1].x, 3);
                    // back is the first frame after death whose position differs from the dead
                    // spot, and it must be the path start.
                    int back = seen.FindIndex(dead, p => p != seen[dead]);
                    Near(new Vector3(0f, 1f, 0f), seen[back]);
                }
                finally
                {
                    Object.DestroyImmediate(deer);
                }
            }
        }
    }
}
