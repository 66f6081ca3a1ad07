using UnityEngine;

namespace FaceMaker
{
    /// <summary>
    /// The face-texture template: the base face texture and its masks, flattened by type
    /// (typeNum[t] entries for type t, one after the other in data).
    /// </summary>
    public class FaceTexData : MonoBehaviour
    {
        public string PlayerName = "";
        public int[] typeNum;
        public FaceTexDataCore[] data;
        public Texture2D source;
    }
}
