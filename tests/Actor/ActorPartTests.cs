/*
 * Tests actor part features on bundle objects built in code. These cover an animator trigger whose
 * clips come from a trigger-data prefab, face morphing by per-type vertex deltas, colour changes
 * on a part's material, and replacing a part that is loading versus one already shown. SkinnedPart
 * gives a bundle asset the components an exported skinned part carries. PartRenderer finds the
 * renderer of a loaded part so tests can read its mesh and materials back. The face and colour
 * tests also check that the source mesh or material is left unchanged.
 */
using FaceMaker;
using MUEngine;
using MUEngine.Implement;
using Tests.Engine;
using UnityEngine;
using Xunit;

namespace Tests.Actor
{
    public class ActorPartTests
    {
        [Fact]
        public void PlayAnimByAnimatorLoadsTheTriggersClipsThenSetsTheTrigger()
        {
            using (EngineTestHost host = new EngineTestHost())
            {
                // hero_trigger.prefab and the attack_01.anim clip must exist as files for the
                // actor to find them when the trigger is played.
                ActorTests.AddFiles(host, "hero.bundle", "hero_trigger.prefab", "anim.bundle", "attack_01.anim");
                GameObject hero = EngineTestHost.BundleAsset("hero.bundle", "hero.prefab");
                RuntimeAnimatorController controller = new RuntimeAnimatorController();
                controller.AddParameter("attack", AnimatorControllerParameterType.Trigger);
                hero.AddComponent<Animator>().runtimeAnimatorController = new AnimatorOverrideController(controller);
                GOEActorEntityExportInfo info = hero.AddComponent<GOEActorEntityExportInfo>();
                // The "TriggerDataObj" key points the actor prefab at the trigger-data prefab,
                // which lists the clips "attack" needs.
                info.ExternKeys = new[] { "TriggerDataObj" };
                info.ExternValues = new[] { "hero_trigger.prefab" };
                GOEActorAnimatorTriggerData data = EngineTestHost.BundleAsset("hero.bundle", "hero_trigger.prefab").AddComponent<GOEActorAnimatorTriggerData>();
                data.Triggers = new[] { new GOEActorAnimatorTriggerData.TriggerClips { TriggerName = "attack", ClipNames = new[] { "attack_01.anim" } } };
                MUActorEntity actor = ActorTests.LoadedActor();

                actor.PlayAnimByAnimator(actor.GetTriggerHash("attack"));
                // Right after the call the trigger is still unset. It is set only after the clip
                // loads over the following frames.
                Assert.False(actor.Animator.GetBool("attack"));
                EngineLoop.RunFrames(4);

                Assert.True(actor.Animator.GetBool("attack"));
                AnimatorOverrideController own = (AnimatorOverrideController)actor.Animator.runtimeAnimatorController;
                // The actor's override controller now maps the slot "_Dummy_attack_01" to the
                // loaded clip "attack_01".
                Assert.Equal("attack_01", own["_Dummy_attack_01"].name);
                Assert.Equal("attack", actor.GetLastPlayAnimName());
            }
        }

        // A skinned part as the exporter leaves it: the tag, the mesh with its materials and the
        // "high" material set the part instances at load.
        internal static GOEActorMeshExportInfo SkinnedPart(string bundle, string asset, Mesh mesh, Material material)
        {
            GameObject part = EngineTestHost.BundleAsset(bundle, asset);
            part.AddComponent<GOEActorMeshExportTag>().StringTag = "SkinnedSubMesh";
            GOEActorMeshExportInfo info = part.AddComponent<GOEActorMeshExportInfo>();
            info.HighSharedMesh = mesh;
            info.HighMeshMaterials = new[] { material };
            // An empty bone list, since the test meshes have no skeleton.
            info.HighBoneNames = new string[0];
            ActorMeshMaterialData sets = part.AddComponent<ActorMeshMaterialData>();
            sets.mName = "high";
            sets.MaterialSets = new[] { new ActorMeshMaterialData.MaterialSet { Materials = new[] { material } } };
            return info;
        }

        internal static SkinnedMeshRenderer PartRenderer(MUActorEntity actor, EPlayerElement type)
        {
            // Casts the player component to MUActorElement and takes the first SkinnedMeshRenderer
            // under its object.
            return ((MUActorElement)actor.GetPlayerComponent(type)).GameObject.GetComponentInChildren<SkinnedMeshRenderer>();
        }

        [Fact]
        public void ChangeFaceMovesTheFaceVerticesByTheStrengthsGiven()
        {
            using (EngineTestHost host = new EngineTestHost())
            {
                ActorTests.AddFiles(host, "face.bundle", "face.prefab");
                Mesh mesh = new Mesh();
                mesh.vertices = new[] { Vector3.zero, Vector3.one };
                GOEActorMeshExportInfo info = SkinnedPart("face.bundle", "face.prefab", mesh, new Material(Shader.Find("Face")));
                // The part names its own prefab as face template; the FaceData added next sits on
                // that same object.
                info.MakeFaceTemplateName = "face.prefab";
                // type 0 lifts both vertices, type 1 pushes the first one along x
                info.gameObject.AddComponent<FaceData>().deltas = new[] { Vector3.up, Vector3.up, Vector3.right, Vector3.zero };
                MUActorEntity actor = ActorTests.LoadedActor();
                actor.AddPlayerComponent((int)EPlayerElement.FaceElement, "face.prefab");
                EngineLoop.RunFrames(5);

                // type 7 is beyond the template's types and is skipped
                actor.ChangeFace("0:1:7", "0.5:2:1");
                EngineLoop.RunFrames(3);

                // vertex 0 is (0,0,0) + 0.5·up + 2·right = (2,0.5,0), and vertex 1 is (1,1,1) +
                // 0.5·up + 2·zero = (1,1.5,1).
                Vector3[] verts = PartRenderer(actor, EPlayerElement.FaceElement).sharedMesh.vertices;
                Assert.Equal(new Vector3(2f, 0.5f, 0f), verts[0]);
                Assert.Equal(new Vector3(1f, 1.5f, 1f), verts[1]);
                // The shared source mesh keeps its vertices, so the morph lands on the renderer's
                // own mesh.
                Assert.Equal(Vector3.one, mesh.vertices[1]);
            }
        }

        [Fact]
        public void ChangeComponentColorStrSetsThePartsMaterialColours()
        {
            using (EngineTestHost host = new EngineTestHost())
            {
                ActorTests.AddFiles(host, "body.bundle", "body.prefab");
                Material material = new Material(Shader.Find("Body"));
                material.SetColor("_DetailColor2", Color.white);
                SkinnedPart("body.bundle", "body.prefab", new Mesh(), material);
                MUActorEntity actor = ActorTests.LoadedActor();
                actor.AddPlayerComponent((int)EPlayerElement.BodyElement, "body.prefab");
                EngineLoop.RunFrames(5);

                // Slot 1 with "FF0000" is expected to make _DetailColor2 red on the material the
                // renderer shows.
                actor.ChangeComponentColorStr((int)EPlayerElement.BodyElement, "FF0000", 1);

                Material shown = PartRenderer(actor, EPlayerElement.BodyElement).sharedMaterials[0];
                Assert.Equal(Color.red, shown.GetColor("_DetailColor2"));
                // The source material stays white, so the colour went to a separate material.
                Assert.Equal(Color.white, material.GetColor("_DetailColor2"));
            }
        }

        [Fact]
        public void AddPlayerComponentSwapsAPendingPartAndKeepsAShownPartOfTheSameName()
        {
            using (EngineTestHost host = new EngineTestHost())
            {
                ActorTests.AddFiles(host, "body.bundle", "body.prefab", "body.bundle", "body2.prefab");
                MUActorEntity actor = ActorTests.LoadedActor();

                actor.AddPlayerComponent((int)EPlayerElement.BodyElement, "body.prefab");
                // Both requests come before any frame runs, so the second replaces the first while
                // it is still pending and only body2 is shown.
                actor.AddPlayerComponent((int)EPlayerElement.BodyElement, "body2.prefab");
                EngineLoop.RunFrames(5);
                MUActorElement shown = (MUActorElement)actor.GetPlayerComponent(EPlayerElement.BodyElement);
                Assert.Equal("body2(Clone)", shown.GameObject.name);

                // Requesting the name that is already shown keeps the same element instead of
                // loading it again.
                actor.AddPlayerComponent((int)EPlayerElement.BodyElement, "body2.prefab");
                EngineLoop.RunFrames(5);
                Assert.Same(shown, actor.GetPlayerComponent(EPlayerElement.BodyElement));
            }
        }
    }
}
