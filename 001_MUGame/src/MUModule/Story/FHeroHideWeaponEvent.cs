/*
 * Each call looks the hero up afresh and does nothing when there is no hero or it has no actor
 * entity. The weapons are shown again on finish, or on a stop once the event has triggered.
 */
namespace MUModule.Story
{
    /// <summary>
    /// Hides the story hero's weapons while it lasts.
    /// </summary>
    public class FHeroHideWeaponEvent : FEvent
    {
        protected override void OnTrigger(float timeSinceTrigger)
        {
            var hero = OwnerStory.GetHero();
            if (hero != null && hero.ActorEntity != null)
            {
                hero.HideWeapon();
            }
        }

        protected override void OnFinish()
        {
            ShowWeapon();
        }

        protected override void OnStop()
        {
            // A stop before the trigger leaves the weapons as they were, so nothing is shown.
            if (HasTriggered)
            {
                ShowWeapon();
            }
        }

        private void ShowWeapon()
        {
            var hero = OwnerStory.GetHero();
            if (hero != null && hero.ActorEntity != null)
            {
                hero.ShowWeapon();
            }
        }

        protected override System.Type OnGetJsonEventType()
        {
            return typeof(JsonHeroHideWeaponEvent);
        }
    }
}
