using System;
using System.Collections.Generic;

namespace MUModule.Story
{
    /// <summary>
    /// An event that moves a value between its keyframes while it lasts: before the first
    /// keyframe it holds the first value, after the last the last one.
    /// </summary>
    public abstract class FKeyFrameEvent<T> : FEvent
    {
        private List<FKeyFrame<T>> _keyFrames = new List<FKeyFrame<T>>();

        /// <summary>
        /// The value between two keyframes, t from 0 to 1.
        /// </summary>
        protected abstract T Lerp(T from, T to, float t);

        /// <summary>
        /// Puts the value into the scene.
        /// </summary>
        protected abstract void ApplyValue(T value);

        protected override void OnTrigger(float timeSinceTrigger)
        {
            base.OnTrigger(timeSinceTrigger);

            OnUpdateEvent(timeSinceTrigger);
        }

        protected override void OnUpdateEvent(float timeSinceTrigger)
        {
            if (_keyFrames.Count == 0)
            {
                return;
            }
            ApplyValue(Evaluate(timeSinceTrigger * OwnerStory.FrameRate));
        }

        private T Evaluate(float frame)
        {
            if (frame <= _keyFrames[0].Frame)
            {
                return _keyFrames[0].Value;
            }
            for (int i = 1; i < _keyFrames.Count; ++i)
            {
                var to = _keyFrames[i];
                if (frame < to.Frame)
                {
                    var from = _keyFrames[i - 1];
                    return Lerp(from.Value, to.Value, (frame - from.Frame) / (to.Frame - from.Frame));
                }
            }
            return _keyFrames[_keyFrames.Count - 1].Value;
        }

        protected override void OnGetValueFromJsonEvent(JsonEvent source)
        {
            base.OnGetValueFromJsonEvent(source);

            _keyFrames.Clear();
            var jsonKeyFrames = ((JsonKeyFrameEvent)source).GetKeyFrames();
            for (int i = 0; i < jsonKeyFrames.Count; ++i)
            {
                var keyFrame = (FKeyFrame<T>)Activator.CreateInstance(jsonKeyFrames[i].GetFKeyFrameType());
                keyFrame.GetValueFromJsonKeyFrame(jsonKeyFrames[i]);
                _keyFrames.Add(keyFrame);
            }
            _keyFrames.Sort((a, b) => a.Frame.CompareTo(b.Frame));
        }
    }
}
