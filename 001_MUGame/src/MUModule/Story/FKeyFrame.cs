namespace MUModule.Story
{
    /// <summary>
    /// A keyframe of a keyframe event: its frame from the start of the event.
    /// </summary>
    public abstract class FKeyFrame
    {
        public int Frame
        {
            get;
            set;
        }

        public abstract JsonKeyFrame ToJsonKeyFrame();

        internal abstract void SetValue(object value);

        internal void GetValueFromJsonKeyFrame(JsonKeyFrame source)
        {
            Frame = source.Frame;
            SetValue(source.GetValue());
        }
    }
}
