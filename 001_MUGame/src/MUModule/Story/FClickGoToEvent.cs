using UnityEngine;

namespace MUModule.Story
{
    /// <summary>
    /// While it lasts, a click takes the story straight to the event's end.
    /// </summary>
    public class FClickGoToEvent : FEvent
    {
        protected override void OnUpdateEvent(float timeSinceTrigger)
        {
            if (Input.GetMouseButtonDown(0))
            {
                OwnerStory.JumpTo(EndTime);
            }
        }

        protected override System.Type OnGetJsonEventType()
        {
            return typeof(JsonClickGoToEvent);
        }
    }
}
