using System;
using UnityEngine;

namespace FaceMaker
{
    /// <summary>
    /// One mask of a face-texture template: the mask texture's asset name and the rectangle of the
    /// face texture it covers, as fractions (x = xmin, y = xmax, z = ymin, w = ymax).
    /// </summary>
    [Serializable]
    public class FaceTexDataCore
    {
        public string texName;
        public Vector4 Offset;
    }
}
