/*
 * A keyframe holding a DofParam, written to JSON as JsonKeyFrameDofParam.
 */
namespace MUModule.Story
{
    public class FKeyFrameDoFParam : FKeyFrame<DofParam>
    {
        public override JsonKeyFrame ToJsonKeyFrame()
        {
            return new JsonKeyFrameDofParam(this);
        }
    }
}
