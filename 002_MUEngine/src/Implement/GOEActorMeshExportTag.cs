using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// Tells how a part prefab was exported ("MultiSubMesh", "SkinnedSubMesh", or a tag holding
    /// "IgnoreParentRotation").
    /// </summary>
    public class GOEActorMeshExportTag : MonoBehaviour
    {
        public string StringTag = "";
    }
}
