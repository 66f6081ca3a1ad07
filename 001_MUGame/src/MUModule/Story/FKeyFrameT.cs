namespace MUModule.Story
{
    /// <summary>
    /// A keyframe holding a value of T.
    /// </summary>
    public abstract class FKeyFrame<T> : FKeyFrame
    {
        public FKeyFrame()
        {
        }

        public T Value
        {
            get;
            set;
        }

        internal override void SetValue(object value)
        {
            Value = (T)value;
        }
    }
}
