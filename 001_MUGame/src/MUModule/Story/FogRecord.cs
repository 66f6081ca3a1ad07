/*
 * Copies the seven fog values of the scene's LightFaceEffect into an FFogParam on save and writes
 * them back on resume. It asks to be saved only when the story holds an FFogEvent. Both steps do
 * nothing when no LightFaceEffect is found.
 */
namespace MUModule.Story
{
    /// <summary>
    /// The scene fog, for stories with fog keyframes.
    /// </summary>
    class FogRecord : BaseRecord
    {
        /// <summary>
        /// Created once and overwritten field by field on each save.
        /// </summary>
        private FFogParam _saved = new FFogParam();

        public FogRecord()
        {
        }

        public override bool CheckNeedSave(MUStory story)
        {
            return HasEvent<FFogEvent>(story);
        }

        protected override bool OnSave()
        {
            var lightEffect = StoryUtility.GetLightFaceEffect();
            if (lightEffect == null)
            {
                // Returns false when there is no effect to read from, leaving _saved untouched.
                return false;
            }
            _saved.FogColor = lightEffect.FogColor;
            _saved.FogIntensity = lightEffect.FogIntensity;
            _saved.FogStart = lightEffect.FogStart;
            _saved.FogEnd = lightEffect.FogEnd;
            _saved.FogYStart = lightEffect.FogYStart;
            _saved.FogFadeStart = lightEffect.FogFadeStart;
            _saved.FogFadeEnd = lightEffect.FogFadeEnd;
            return true;
        }

        protected override void OnResume()
        {
            var lightEffect = StoryUtility.GetLightFaceEffect();
            if (lightEffect == null)
            {
                // With no effect to write to, the saved values are left unused.
                return;
            }
            lightEffect.FogColor = _saved.FogColor;
            lightEffect.FogIntensity = _saved.FogIntensity;
            lightEffect.FogStart = _saved.FogStart;
            lightEffect.FogEnd = _saved.FogEnd;
            lightEffect.FogYStart = _saved.FogYStart;
            lightEffect.FogFadeStart = _saved.FogFadeStart;
            lightEffect.FogFadeEnd = _saved.FogFadeEnd;
        }
    }
}
