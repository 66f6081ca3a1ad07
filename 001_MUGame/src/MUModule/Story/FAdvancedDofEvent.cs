/*
 * Drives the DepthOfField settings from its keyframes. On trigger it switches the effect on and
 * points the focus at an actor; each applied value then writes the four blur settings, and finish
 * or stop switches the effect off.
 */
using UnityEngine;

namespace MUModule.Story
{
    /// <summary>
    /// Moves the camera's depth of field between its keyframes, focused on an actor of the story
    /// when FocalActorID names one. ForceEnable turns the effect on even where the device would
    /// leave it off; the story's AdvancedDofRecord puts it back afterwards.
    /// </summary>
    public class FAdvancedDofEvent : FKeyFrameEvent<DofParam>
    {
        [SerializeField]
        private bool _forceEnable;
        public bool ForceEnable
        {
            get { return _forceEnable; }
            set { _forceEnable = value; }
        }

        [SerializeField]
        private int _focalActorID = -1;
        public int FocalActorID
        {
            get { return _focalActorID; }
            set { _focalActorID = value; }
        }

        protected override DofParam Lerp(DofParam from, DofParam to, float t)
        {
            // Each setting moves linearly and a new DofParam is returned, so the keyframes are not
            // changed; for FocalDistance 2 to 10 at t 0.5 the result is 6.
            return new DofParam
            {
                FocalDistance = Mathf.Lerp(from.FocalDistance, to.FocalDistance, t),
                FocalSize = Mathf.Lerp(from.FocalSize, to.FocalSize, t),
                Aperture = Mathf.Lerp(from.Aperture, to.Aperture, t),
                MaxBlurSize = Mathf.Lerp(from.MaxBlurSize, to.MaxBlurSize, t)
            };
        }

        protected override void OnTrigger(float timeSinceTrigger)
        {
            var dof = EffectManagerExtent.Instance.DofScript;
            // Without ForceEnable, a device without image effect support keeps the effect off,
            // though ApplyValue still writes the settings.
            dof.enabled = ForceEnable || SystemInfo.supportsImageEffects;
            var actor = OwnerStory.GetActor(FocalActorID);
            // With no such actor, or one without an entity, focalTransform is cleared, so a focus
            // left by an earlier event is not kept.
            dof.focalTransform = actor != null && actor.ActorEntity != null ? actor.ActorEntity.Transform : null;

            // The base keyframe handling runs only after the effect is switched and focused.
            base.OnTrigger(timeSinceTrigger);
        }

        protected override void ApplyValue(DofParam value)
        {
            var dof = EffectManagerExtent.Instance.DofScript;
            dof.focalLength = value.FocalDistance;
            dof.focalSize = value.FocalSize;
            dof.aperture = value.Aperture;
            dof.maxBlurSize = value.MaxBlurSize;
        }

        protected override void OnFinish()
        {
            // Switched off without restoring the settings; putting the scene back is left to
            // AdvancedDofRecord after the story.
            EffectManagerExtent.Instance.DofScript.enabled = false;
        }

        protected override void OnStop()
        {
            OnFinish();
        }

        #region FEvent Json
        protected override System.Type OnGetJsonEventType()
        {
            return typeof(JsonAdvancedDofEvent);
        }

        protected override void OnSetValueToJsonEvnet(JsonEvent target)
        {
            base.OnSetValueToJsonEvnet(target);

            var jsonEvent = target as JsonAdvancedDofEvent;
            jsonEvent.ForceEnable = ForceEnable;
            jsonEvent.FocalActorID = FocalActorID;
        }

        protected override void OnGetValueFromJsonEvent(JsonEvent source)
        {
            base.OnGetValueFromJsonEvent(source);

            var jsonEvent = source as JsonAdvancedDofEvent;
            ForceEnable = jsonEvent.ForceEnable;
            FocalActorID = jsonEvent.FocalActorID;
        }
        #endregion
    }
}
