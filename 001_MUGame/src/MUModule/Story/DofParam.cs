namespace MUModule.Story
{
    /// <summary>
    /// The camera's depth of field at one keyframe, as the DepthOfField image effect holds it.
    /// </summary>
    public class DofParam
    {
        public float FocalDistance;
        public float FocalSize;
        public float Aperture;
        public float MaxBlurSize;

        public DofParam()
        {
        }
    }
}
