namespace MUModule.Story
{
    /// <summary>
    /// A keyframe as stored in JSON: its frame, counted from the start of its event, and its
    /// value in the subclass's fields.
    /// </summary>
    public abstract class JsonKeyFrame : JsonObject
    {
        public JsonKeyFrame()
        {
        }

        public JsonKeyFrame(FKeyFrame keyFrame)
        {
            Frame = keyFrame.Frame;
        }

        public int Frame
        {
            get;
            set;
        }

        public abstract System.Type GetFKeyFrameType();

        public abstract object GetValue();
    }
}
