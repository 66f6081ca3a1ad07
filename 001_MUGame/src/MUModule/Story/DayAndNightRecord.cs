/*
 * Saves the current day/night light colours before a story that has a day/night event and applies
 * them again after it; a null current value leaves nothing to restore.
 */
namespace MUModule.Story
{
    /// <summary>
    /// The day/night light colours, for stories with day/night keyframes.
    /// </summary>
    class DayAndNightRecord : BaseRecord
    {
        private FDayAndNightParam _saved;

        public DayAndNightRecord()
        {
        }

        public override bool CheckNeedSave(MUStory story)
        {
            return HasEvent<FDayAndNightEvent>(story);
        }

        protected override bool OnSave()
        {
            _saved = FDayAndNightEvent.GetCurrent();
            return _saved != null;
        }

        protected override void OnResume()
        {
            FDayAndNightEvent.Apply(_saved);
        }
    }
}
