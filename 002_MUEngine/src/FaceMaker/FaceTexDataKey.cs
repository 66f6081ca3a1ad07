namespace FaceMaker
{
    /// <summary>
    /// One face-texture choice: the mask group (type) and the entry inside it (id, -1 = none).
    /// </summary>
    public struct FaceTexDataKey
    {
        public int type;
        public int id;
    }
}
