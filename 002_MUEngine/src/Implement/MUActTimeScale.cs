/*
 * Act that sets Unity's global Time.timeScale to Timescale while it is active. It remembers the
 * previous value on trigger and restores it when destroyed, or when SetLocalTime leaves the act
 * untriggered.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace MUEngine.Implement
{
    [Obfuscation(Exclude = true), DisplayName("时间缩放"), ActTypeName(ActType.TimeScale)]
    class MUActTimeScale : MUActComponent
    {
        private float mTimescale = 1.0f;
        [DisplayName("时间缩放比例(0~1)")]
        public float Timescale
        {
            get { return mTimescale; }
            set { mTimescale = value; }
        }

        public MUActTimeScale():base()
        {

        }
        protected MUActTimeScale(MUActTimeScale src) : base(src)
        {
            Timescale = src.Timescale;
        }

        public override MUActComponent CreateCopy()
        {
            return new MUActTimeScale(this);
        }
        internal override void OnTrigger()
        {
            base.OnTrigger();

            oriScale = Time.timeScale;
            // This is a global setting, so it slows or speeds everything that uses scaled time,
            // not just this act's entity.
            Time.timeScale = mTimescale;
        }
        internal override void SetLocalTime(float time)
        {
            base.SetLocalTime(time);
            if (hasTriggered == false)
            {
                Time.timeScale = oriScale;
            }
        }
        internal override void GetResAsset(HashSet<string> setRes)
        {
        }

        internal override void PreLoad()
        {

        }

        /// <summary>
        /// Starts at 1, so a restore that happens before any trigger sets normal speed.
        /// </summary>
        private float oriScale = 1.0f;

        public override void OnDestroy()
        {
            base.OnDestroy();
            Time.timeScale = oriScale;
        }
    }
}
