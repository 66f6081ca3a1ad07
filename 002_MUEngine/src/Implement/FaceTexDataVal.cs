/*
 * Raw pixel block: a Color32 array plus its width and height.
 */
using UnityEngine;

namespace MUEngine.Implement
{
    public struct FaceTexDataVal
    {
        public Color32[] colors;
        public int height;
        public int width;
    }
}
