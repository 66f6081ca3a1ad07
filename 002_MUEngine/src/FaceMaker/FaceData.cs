using UnityEngine;

namespace FaceMaker
{
    /// <summary>
    /// The face-shape template: for every face type a full set of vertex offsets (like a blend
    /// shape), stored one type after the other in deltas. A face is the base vertices plus each
    /// chosen type's offsets scaled by its strength.
    /// </summary>
    public class FaceData : MonoBehaviour
    {
        public Vector3[] deltas;

        public void ChangeFace(ref Mesh mesh, Vector3[] baseVertices, FaceType[] types, float[] strengths, FaceType curType)
        {
            int vert_cnt = baseVertices.Length;
            Vector3[] verts = (Vector3[])baseVertices.Clone();
            int type_cnt = (deltas == null || vert_cnt == 0) ? 0 : deltas.Length / vert_cnt;

            for (int i = 0; i < types.Length && i < strengths.Length; ++i)
            {
                int type = (int)types[i];
                if (type < 0 || type >= type_cnt)
                {
                    continue;
                }

                float str = strengths[i];
                int start = type * vert_cnt;
                for (int v = 0; v < vert_cnt; ++v)
                {
                    verts[v] += deltas[start + v] * str;
                }
            }

            mesh.vertices = verts;
            mesh.RecalculateBounds();
        }
    }
}
