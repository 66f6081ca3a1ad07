namespace MUModule.Story
{
    /// <summary>
    /// Hands the camera control to the state the story's config leaves it in, before the story
    /// has ended.
    /// </summary>
    public class FHeroSetToFinalStateEvent : FEvent
    {
        protected override void OnTrigger(float timeSinceTrigger)
        {
            OwnerStory.Config.SetCameraControlToFinalState();
        }

        protected override System.Type OnGetJsonEventType()
        {
            return typeof(JsonHeroSetToFinalStateEvent);
        }
    }
}
