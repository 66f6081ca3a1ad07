using FaceMaker;
using MUEngine.Implement;
using UnityEngine;
using Xunit;

namespace Tests.Actor
{
    public class FaceAndTriggerDataTests
    {
        [Fact]
        public void ChangeFaceMovesVerticesByTheGivenStrengths()
        {
            GameObject tpl = new GameObject("Hero_FaceMaker");
            try
            {
                FaceData face = tpl.AddComponent<FaceData>();
                // two vertices, two face types: type 0 lifts vertex 0, type 1 pushes vertex 1 sideways
                face.deltas = new Vector3[] { Vector3.up, Vector3.zero, Vector3.zero, Vector3.right };
                Vector3[] baseVerts = { Vector3.zero, new Vector3(0, 0, 1) };
                Mesh mesh = new Mesh();
                mesh.vertices = baseVerts;

                face.ChangeFace(ref mesh, baseVerts, new[] { (FaceType)0, (FaceType)1, (FaceType)7 }, new[] { 0.5f, 2f, 1f }, (FaceType)(-1));

                Assert.Equal(new Vector3(0, 0.5f, 0), mesh.vertices[0]);
                Assert.Equal(new Vector3(2, 0, 1), mesh.vertices[1]);
                // the base vertices are left as they were, so later builds start from them again
                Assert.Equal(Vector3.zero, baseVerts[0]);
            }
            finally
            {
                Object.DestroyImmediate(tpl);
            }
        }

        [Fact]
        public void TriggerDataGivesEachTriggersClipsAndNothingForUnknownOnes()
        {
            GameObject tpl = new GameObject("trigger_data");
            try
            {
                GOEActorAnimatorTriggerData data = tpl.AddComponent<GOEActorAnimatorTriggerData>();
                data.Triggers = new[] { new GOEActorAnimatorTriggerData.TriggerClips { TriggerName = "attack", ClipNames = new[] { "attack_01.anim", "attack_02.anim" } } };
                data.States = new[] { new GOEActorAnimatorTriggerData.StateClip { StateName = "talk", ClipName = "talk.anim" } };

                GOEActorAnimatorTriggerDataRuntime rt = data.CreateDatRuntime();

                Assert.Equal(new[] { "attack_01.anim", "attack_02.anim" }, rt.GetNeedLoadRes("attack"));
                Assert.Empty(rt.GetNeedLoadRes("run"));
                Assert.Equal("talk.anim", rt.GetStoryNeedLoadRes("talk"));
                Assert.Equal("", rt.GetStoryNeedLoadRes("idle"));
            }
            finally
            {
                Object.DestroyImmediate(tpl);
            }
        }

        [Fact]
        public void ExportInfoFindsExternInfoAndForwardsAnimationEvents()
        {
            GameObject go = new GameObject("actor");
            try
            {
                GOEActorEntityExportInfo info = go.AddComponent<GOEActorEntityExportInfo>();
                info.ExternKeys = new[] { "TriggerDataObj" };
                info.ExternValues = new[] { "hero_trigger.prefab" };
                string got = null;
                info.OnEventCallback = (evt) => got = evt;

                info.OnAniEvent("StepSound");

                Assert.Equal("hero_trigger.prefab", info.GetExternInfo("TriggerDataObj"));
                Assert.Equal("", info.GetExternInfo("Other"));
                Assert.Equal("StepSound", got);
            }
            finally
            {
                Object.DestroyImmediate(go);
            }
        }
    }
}
