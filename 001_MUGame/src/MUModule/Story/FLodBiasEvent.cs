/*
 * Swaps QualitySettings.lodBias for LodBias on trigger after remembering the old value, and writes
 * that value back on finish or on a stop after the trigger; LodBias is copied to and from
 * JsonLodBiasEvent.
 */
using UnityEngine;

namespace MUModule.Story
{
    /// <summary>
    /// Sets the LOD bias while it lasts and puts the previous one back after.
    /// </summary>
    public class FLodBiasEvent : FEvent
    {
        [SerializeField]
        private float _lodBias = 1f;
        public float LodBias
        {
            get { return _lodBias; }
            set { _lodBias = value; }
        }

        /// <summary>
        /// Holds the bias found at trigger time and stays 0 until then, which is why OnStop checks
        /// HasTriggered before writing it back.
        /// </summary>
        private float _savedLodBias;

        protected override void OnTrigger(float timeSinceTrigger)
        {
            // Read before writing so that the scene's own bias is restored, not the event's.
            _savedLodBias = QualitySettings.lodBias;
            QualitySettings.lodBias = LodBias;
        }

        protected override void OnFinish()
        {
            QualitySettings.lodBias = _savedLodBias;
        }

        protected override void OnStop()
        {
            if (HasTriggered)
            {
                QualitySettings.lodBias = _savedLodBias;
            }
        }

        #region FEvent Json
        protected override System.Type OnGetJsonEventType()
        {
            return typeof(JsonLodBiasEvent);
        }

        protected override void OnSetValueToJsonEvnet(JsonEvent target)
        {
            base.OnSetValueToJsonEvnet(target);
            (target as JsonLodBiasEvent).LodBias = LodBias;
        }

        protected override void OnGetValueFromJsonEvent(JsonEvent source)
        {
            base.OnGetValueFromJsonEvent(source);
            LodBias = (source as JsonLodBiasEvent).LodBias;
        }
        #endregion
    }
}
