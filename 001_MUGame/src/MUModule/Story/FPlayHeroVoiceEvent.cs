/*
 * Picks one of three voice asset names by the hero's sculpt, which it gets through StoryCS2Lua. It
 * plays that name through the engine audio manager and keeps the returned AudioSource so that
 * OnStop can remove it. The three names are copied to and from JsonPlayHeroVoiceEvent.
 */
using UnityEngine;
using MUEngine;
using MUGame.Story;

namespace MUModule.Story
{
    /// <summary>
    /// Speaks a hero line in the voice of the hero's body type; a skipped story cuts it off.
    /// </summary>
    public class FPlayHeroVoiceEvent : FEvent
    {
        [SerializeField]
        private string _womanVoice = string.Empty;
        public string WomanVoice
        {
            get { return _womanVoice; }
            set { _womanVoice = value; }
        }

        [SerializeField]
        private string _manVoice = string.Empty;
        public string ManVoice
        {
            get { return _manVoice; }
            set { _manVoice = value; }
        }

        [SerializeField]
        private string _girlVoice = string.Empty;
        public string GirlVoice
        {
            get { return _girlVoice; }
            set { _girlVoice = value; }
        }

        /// <summary>
        /// Set only when a voice started, and cleared after removal so that a second stop does
        /// nothing.
        /// </summary>
        private AudioSource _voice;

        private string GetVoice(ESculpt sculpt)
        {
            switch (sculpt)
            {
                case ESculpt.Woman:
                    return WomanVoice;
                case ESculpt.Girl:
                    return GirlVoice;
                // Every sculpt other than Woman or Girl falls back to ManVoice.
                default:
                    return ManVoice;
            }
        }

        protected override void OnTrigger(float timeSinceTrigger)
        {
            string voice = GetVoice(StoryCS2Lua.GetHeroSculpt());
            // An empty name for this sculpt means nothing plays and OnStop later has nothing to
            // remove.
            if (string.IsNullOrEmpty(voice))
            {
                return;
            }
            // The returned source is what RemoveSound needs; OnFinish is not overridden here, so
            // only OnStop removes the sound.
            _voice = MURoot.MUAudioMgr.AddMainSound(voice, true, false, MUEngine.AudioType.Ten, false, false);
        }

        protected override void OnStop()
        {
            // This checks the source rather than HasTriggered, because a trigger with an empty
            // voice leaves it null.
            if (_voice != null)
            {
                MURoot.MUAudioMgr.RemoveSound(_voice, true);
                _voice = null;
            }
        }

        #region FEvent Json
        protected override System.Type OnGetJsonEventType()
        {
            return typeof(JsonPlayHeroVoiceEvent);
        }

        protected override void OnSetValueToJsonEvnet(JsonEvent target)
        {
            base.OnSetValueToJsonEvnet(target);
            var jsonEvent = target as JsonPlayHeroVoiceEvent;
            jsonEvent.WomanVoice = WomanVoice;
            jsonEvent.ManVoice = ManVoice;
            jsonEvent.GirlVoice = GirlVoice;
        }

        protected override void OnGetValueFromJsonEvent(JsonEvent source)
        {
            base.OnGetValueFromJsonEvent(source);
            var jsonEvent = source as JsonPlayHeroVoiceEvent;
            WomanVoice = jsonEvent.WomanVoice;
            ManVoice = jsonEvent.ManVoice;
            GirlVoice = jsonEvent.GirlVoice;
        }
        #endregion
    }
}
