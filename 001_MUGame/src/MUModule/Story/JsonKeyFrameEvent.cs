using System.Collections;
using System.Collections.Generic;

namespace MUModule.Story
{
    /// <summary>
    /// An event that interpolates between keyframes. Each subclass declares its own typed
    /// KeyFrames list; the player reads it through GetKeyFrames.
    /// </summary>
    public abstract class JsonKeyFrameEvent : JsonEvent
    {
        private const string KEY_FRAMES_PROPERTY = "KeyFrames";

        public List<JsonKeyFrame> GetKeyFrames()
        {
            List<JsonKeyFrame> keyFrames = new List<JsonKeyFrame>();
            var property = GetType().GetProperty(KEY_FRAMES_PROPERTY);
            if (property == null)
            {
                return keyFrames;
            }
            var list = property.GetValue(this, null) as IEnumerable;
            if (list == null)
            {
                return keyFrames;
            }
            foreach (var item in list)
            {
                keyFrames.Add((JsonKeyFrame)item);
            }
            return keyFrames;
        }
    }
}
