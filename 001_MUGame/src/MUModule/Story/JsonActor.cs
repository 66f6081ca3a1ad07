using UnityEngine;

namespace MUModule.Story
{
    /// <summary>
    /// An actor of a story as stored in JSON: its start transform, whether it starts hidden, and
    /// whether it only plays at high quality.
    /// </summary>
    public abstract class JsonActor : JsonStoryComponent
    {
        public JsonActor()
        {
            StartScale = Vector3.one;
            ShadowLevel = EActorShadowLevel.Low;
        }

        public bool OnlyUsedInHighQuality
        {
            get;
            set;
        }

        public override bool IsEnable
        {
            get
            {
                if (OnlyUsedInHighQuality && StoryModule.ClientProxy != null && !StoryModule.ClientProxy.IsHighQuality)
                {
                    return false;
                }
                return base.IsEnable;
            }
        }

        public Vector3 StartPosition
        {
            get;
            set;
        }

        public Vector3 StartRotation
        {
            get;
            set;
        }

        public Vector3 StartScale
        {
            get;
            set;
        }

        public bool HideWhenStart
        {
            get;
            set;
        }

        public EActorShadowLevel ShadowLevel
        {
            get;
            set;
        }
    }
}
