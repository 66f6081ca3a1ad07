/*
 * Plain data holder for face-type strengths, face texture keys and their colours.
 */
using FaceMaker;
using UnityEngine;

namespace MUEngine.Implement
{
    //脸型数据
    internal class ActorMakeFaceData
    {
        public FaceMaker.FaceType[] FaceTypes;

        public float[] Strs;

        public FaceMaker.FaceTexDataKey[] MakeFaceTexIds;
        public Color[] Clrs;
    }

}
