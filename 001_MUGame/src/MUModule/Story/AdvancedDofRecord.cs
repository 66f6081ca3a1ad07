namespace MUModule.Story
{
    /// <summary>
    /// The camera's depth of field (on or off and its focus), saved for every story, since the
    /// story turns it off while it plays.
    /// </summary>
    class AdvancedDofRecord : BaseRecord
    {
        private bool _enabled;
        private DofParam _saved = new DofParam();

        public AdvancedDofRecord()
        {
        }

        public override bool CheckNeedSave(MUStory story)
        {
            return true;
        }

        protected override bool OnSave()
        {
            var dof = EffectManagerExtent.Instance.TryGetDofScript();
            if (dof == null)
            {
                return false;
            }
            _enabled = dof.enabled;
            _saved.FocalDistance = dof.focalLength;
            _saved.FocalSize = dof.focalSize;
            _saved.Aperture = dof.aperture;
            _saved.MaxBlurSize = dof.maxBlurSize;
            return true;
        }

        protected override void OnResume()
        {
            var dof = EffectManagerExtent.Instance.TryGetDofScript();
            if (dof == null)
            {
                return;
            }
            dof.focalLength = _saved.FocalDistance;
            dof.focalSize = _saved.FocalSize;
            dof.aperture = _saved.Aperture;
            dof.maxBlurSize = _saved.MaxBlurSize;
            dof.enabled = _enabled;
        }
    }
}
