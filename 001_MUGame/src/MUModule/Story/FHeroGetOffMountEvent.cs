namespace MUModule.Story
{
    /// <summary>
    /// Gets the story's hero off its mount when it triggers.
    /// </summary>
    public class FHeroGetOffMountEvent : FEvent
    {
        protected override void OnTrigger(float timeSinceTrigger)
        {
            var hero = OwnerStory.GetHero();
            if (hero != null)
            {
                hero.GetOffMount();
            }
        }

        protected override System.Type OnGetJsonEventType()
        {
            return typeof(JsonHeroGetOffMountEvent);
        }
    }
}
