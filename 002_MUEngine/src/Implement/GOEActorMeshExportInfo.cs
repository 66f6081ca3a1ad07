using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// Export data of a skinned part: the high (and optional LOD) mesh with its materials and the
    /// names of the actor bones it is skinned to, plus the face templates of the part.
    /// </summary>
    public class GOEActorMeshExportInfo : MonoBehaviour
    {
        public bool HasLOD;

        public Mesh HighSharedMesh;
        public Material[] HighMeshMaterials;
        public string HighRootBoneName = "";
        public string[] HighBoneNames;

        public Mesh LodSharedMesh;
        public Material[] LodMaterials;
        public string LodRootBoneName = "";
        public string[] LodBoneNames;

        public string MakeFaceTemplateName = "";
        public string MakeFaceTexTemplateName = "";
    }
}
