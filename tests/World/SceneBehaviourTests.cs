/*
 * Runs three scene components frame by frame through EngineLoop and checks transforms and material
 * offsets against values derived from Time.deltaTime. BillBoardOnlyY turns to face the main
 * camera, UVAnimation scrolls and then restores a material, and Cloud drifts past a target and
 * starts over. Each test destroys the objects it created.
 */
using UnityEngine;
using Xunit;

namespace Tests.World
{
    public class SceneBehaviourTests
    {
        [Fact]
        public void BillBoardTurnsToTheCameraWhileItsRendererIsShown()
        {
            GameObject cam = new GameObject("Main Camera");
            // The tag makes this the camera that Camera.main returns.
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.transform.position = new Vector3(10f, 0f, 0f);
            GameObject board = new GameObject("board");
            MeshRenderer r = board.AddComponent<MeshRenderer>();
            // The renderer starts hidden, so the first two frames must leave the board unrotated.
            r.enabled = false;
            board.AddComponent<BillBoardOnlyY>();

            EngineLoop.RunFrames(2);
            Assert.Equal(Quaternion.identity, board.transform.rotation);

            r.enabled = true;
            EngineLoop.RunFrames(2);
            // The camera sits on +x of the board at the origin, so facing it means forward along
            // +x and a dot of 1 with Vector3.right.
            Assert.Equal(1f, Vector3.Dot(board.transform.forward, Vector3.right), 3);

            // It only turns about y, so a camera above it does not tilt it.
            cam.transform.position = new Vector3(10f, 5f, 0f);
            EngineLoop.RunFrames(2);
            Assert.Equal(1f, Vector3.Dot(board.transform.forward, Vector3.right), 3);
            Object.DestroyImmediate(board);
            Object.DestroyImmediate(cam);
        }

        [Fact]
        public void UVAnimationScrollsTheSharedMaterialAndRestoresItWhenDisabled()
        {
            GameObject go = new GameObject("water");
            Material mat = new Material(Shader.Find("Water"));
            mat.SetTextureOffset("_MainTex", new Vector2(0.25f, 0f));
            go.AddComponent<MeshRenderer>().sharedMaterial = mat;
            UVAnimation anim = go.AddComponent<UVAnimation>();
            anim.Direction = new Vector2(1f, 0f);
            anim.Speed = 0.5f;

            EngineLoop.RunFrames(30);

            // Each frame the shared material's offset moves along Direction by Speed × deltaTime;
            // at 30 frames to a second this gives 0.25 + 0.5 × 1 = 0.75.
            Assert.Equal(0.25f + 0.5f * Time.deltaTime * 30, mat.GetTextureOffset("_MainTex").x, 3);
            anim.enabled = false;
            Assert.Equal(0.25f, mat.GetTextureOffset("_MainTex").x, 5);
            Object.DestroyImmediate(go);
        }

        [Fact]
        public void CloudDriftsFromUpwindOfItsTargetAndStartsOverAfterItsTime()
        {
            GameObject target = new GameObject("hero");
            target.transform.position = new Vector3(100f, 0f, 100f);
            GameObject go = new GameObject("cloud");
            Cloud cloud = go.AddComponent<Cloud>();
            cloud.mTarget = target.transform;
            // dir has length 2, yet x later grows by exactly speed × deltaTime per frame, so only
            // its direction sets the drift.
            cloud.dir = new Vector3(2f, 0f, 0f);
            cloud.speed = 60f;
            cloud.timeLength = 1f;

            EngineLoop.RunFrame();
            Vector3 start = go.transform.position;
            // The first frame places the cloud upwind of the target on x, between 81 and 100 plus
            // one frame's step, and 1 to 20 units past it on z.
            Assert.InRange(start.x, 100f - 20f + 1f, 100f - 20f + 20f + 60f * Time.deltaTime);
            Assert.InRange(start.z, 101f, 120f);

            EngineLoop.RunFrames(10);
            Assert.Equal(start.x + 60f * Time.deltaTime * 10, go.transform.position.x, 3);
            Assert.Equal(start.z, go.transform.position.z, 3);

            EngineLoop.RunFrames(25);
            // 36 frames in, past the one-second timeLength, the cloud has started over, so x is
            // back in the upwind band with at most 8 frames of drift.
            Assert.InRange(go.transform.position.x, 81f, 100f + 60f * Time.deltaTime * 8);
            Object.DestroyImmediate(go);
            Object.DestroyImmediate(target);
        }
    }
}
