/*
 * Shows a ground indicator for an act by loading an effect prefab whose Projector draws a circle,
 * sector or rectangle, and feeding the shape settings into that projector's material. The shape
 * properties store their values and push them through setDataToShader, which writes nothing until
 * the loaded effect exposes a Projector with a material. Once the effect is ready, onLoaded
 * installs a private copy of the material, aims the projector downward and records a start time.
 * Pause and Restart shift that start time so the shader's elapsed time skips the paused span, and
 * OnDestroy puts the shared material back. When MURoot.IndiEff is off, construction, preload and
 * trigger all clear the effect name and tear the component down.
 */
using System.Reflection;
using UnityEngine;

namespace MUEngine.Implement
{
    [ActTypeName(ActType.EffectIndication)]
    [DisplayName("指示特效")]
    [Obfuscation(Exclude = true)]
    class GOEActActorIndicationEffect : MUActActorEffect
    {
        /// <summary>
        /// Copies through the property setters, so Duration's zero rule and InAngel's 0 to 360
        /// clamp apply again to the copied values.
        /// </summary>
        protected GOEActActorIndicationEffect(GOEActActorIndicationEffect src) : base(src)
        {
            this.Duration = src.Duration;
            this.InIsCircle = src.InIsCircle;
            this.InAngel = src.InAngel;
            this.InRadius = src.InRadius;
            this.InWidth = src.InWidth;
            this.InLength = src.InLength;
            mShow_IgnoreCondition = true;
        }

        public override MUActComponent CreateCopy()
        {
            return new GOEActActorIndicationEffect(this);
        }

        bool mInIsCircle = false;
        int mInAngel = 360;
        float mInRadius = 1.0f;
        float mInWidth = 1.0f;
        float mInLength = 1.0f;
        float mDuration = 1.0f;
        /// <summary>
        /// Holds the projector's material as it was before onLoaded replaced it with an instance.
        /// OnDestroy restores it only when this is set, so a component that never loaded leaves the
        /// material alone.
        /// </summary>
        Material mMat = null;


        [DisplayName("持续时间")]
        public float Duration
        {
            get { return mDuration; }
            set
            {
                // A zero duration is stored as 0.1 rather than 0. Negative values pass through
                // unchanged.
                if (value == 0)
                {
                    mDuration = 0.1f;
                }
                else
                {
                    mDuration = value;
                }
                setDataToShader();
            }
        }

        [DisplayName("圆形")]
        public bool InIsCircle
        {
            get { return mInIsCircle; }
            set
            {
                mInIsCircle = value;
                setDataToShader();
            }
        }

        [DisplayName("角度")]
        public int InAngel
        {
            get { return mInAngel; }
            set
            {
                // Out-of-range angles are clamped, so 450 becomes 360 and -30 becomes 0.
                if (value < 0)
                {
                    value = 0;
                }

                if (value > 360)
                {
                    value = 360;
                }
                mInAngel = value;
                setDataToShader();
            }
        }

        [DisplayName("半径")]
        public float InRadius
        {
            get { return mInRadius; }
            set
            {
                mInRadius = value;
                setDataToShader();
            }
        }

        [DisplayName("宽度")]
        public float InWidth
        {
            get { return mInWidth; }
            set
            {
                mInWidth = value;
                setDataToShader();
            }
        }

        [DisplayName("长度")]
        public float InLength
        {
            get { return mInLength; }
            set
            {
                mInLength = value;

                setDataToShader();
            }
        }





        Entity mMainEffect
        {
            get
            {
                return getMainEffect();
            }
        }

        Projector mPror
        {
            get
            {
                return getProjector();
            }
        }

        public GOEActActorIndicationEffect()
        {
            // With indication effects turned off globally, the component clears its effect name
            // and destroys itself at construction instead of loading a prefab.
            if (!MURoot.IndiEff)
            {
                mEffectName = "";
                OnDestroy();
                return;
            }

            this.mEffectName = "Indication.prefab";
        }

        Projector getProjector()
        {
            if (mMainEffect == null || mMainEffect.GameObject == null)
            {
                return null;
            }

            Projector pror = mMainEffect.GameObject.GetComponent<Projector>();
            // A projector without a material is reported as null, so callers that test mPror for
            // null also cover the material.
            if (pror == null || pror.material == null)
            {
                return null;
            }

            return pror;
        }

        Entity getMainEffect()
        {
            // Only the first effect entity is used as the indicator; with none loaded, every
            // projector lookup yields null.
            if (mEffect.Count == 0)
            {
                return null;
            }

            return mEffect[0];
        }

        void setDataToShader()
        {
            if (mPror == null || mPror.material == null)
            {
                return;
            }

            mPror.material.SetFloat("_Duration", mDuration);

            // Rectangle mode sizes the projector by the longer side and passes width over length
            // as the aspect. For width 2 and length 4, the size is 4 and _Aspect is 0.5. Radius
            // and angle are ignored here, and width and length are ignored in circle mode.
            if (!mInIsCircle)
            {
                float aspect = mInWidth / mInLength;
                mPror.orthographicSize = mInWidth > mInLength ? mInWidth : mInLength;
                mPror.material.SetFloat("_Circle", 0f);
                mPror.material.SetFloat("_Aspect", aspect);
            }
            else
            {
                mPror.orthographicSize = mInRadius;
                mPror.material.SetFloat("_Circle", 1f);
                mPror.material.SetInt("_Angle", mInAngel);
            }
        }

        public override void Start()
        {
            base.Start();
        }

        internal override void OnTrigger()
        {
            if (!MURoot.IndiEff)
            {
                mEffectName = "";
                OnDestroy();
                return;
            }

            base.OnTrigger();
            // If the prefab is already instantiated, the material setup runs now. Otherwise
            // onLoaded waits for the entity's load event.
            if (mMainEffect != null && mMainEffect.GameObject != null)
            {
                onLoaded();
                return;
            }
            else if (mMainEffect != null)
            {
                // Removing the handler before adding it keeps a repeated trigger from subscribing
                // onLoaded twice.
                mMainEffect.OnLoadResource -= onLoaded;
                mMainEffect.OnLoadResource += onLoaded;
            }
        }

        internal override void PreLoad()
        {
            if (!MURoot.IndiEff)
            {
                mEffectName = "";
                OnDestroy();
                return;
            }

            base.PreLoad();
        }

        void onLoaded()
        {
            if (mMainEffect == null || mMainEffect.GameObject == null)
            {
                return;
            }


            if (mPror != null)
            {
                // Projector.material is shared by every user of that material. The original is
                // therefore saved, and a per-instance copy is installed before any shader values
                // are written.
                mMat = mPror.material;
                mPror.material = GameObject.Instantiate<Material>(mPror.material);

            }

            Transform tran = mMainEffect.GameObject.transform;
            // Raises the effect 80 units and turns it 90 degrees about X. This makes the
            // projector, which projects along its local forward axis, point straight down.
            tran.localPosition = new Vector3(tran.localPosition.x, tran.localPosition.y + 80, tran.localPosition.z);
            tran.localEulerAngles = new Vector3(90, 0, 0);

            setDataToShader();

            // A _Pause value of 0 means running, and _RunTime holds the start time from which the
            // shader's elapsed time is measured.
            mPror.material.SetFloat("_Pause", 0f);
            mPror.material.SetFloat("_RunTime", Time.timeSinceLevelLoad);
        }

        internal override void Pause()
        {
            base.Pause();

            if (mPror == null || mPror.material == null)
            {
                return;
            }

            // Stores the moment of pausing in _Pause; Restart reads it back.
            mPror.material.SetFloat("_Pause", Time.timeSinceLevelLoad);
        }

        internal override void Restart()
        {
            base.Restart();

            if (mPror == null || mPror.material == null)
            {
                return;
            }

            // Moves the start time forward by the paused span. If the effect started at 10, paused
            // at 15 and restarted at 20, _RunTime becomes 20 - 15 + 10 = 15, so the elapsed time
            // reads 5, the same as at the pause.
            float pauseTime = mPror.material.GetFloat("_Pause");
            mPror.material.SetFloat("_Pause", 0f);

            //计算原定应该运行的时间
            float runTimes = mPror.material.GetFloat("_RunTime");
            mPror.material.SetFloat("_RunTime", Time.timeSinceLevelLoad - pauseTime + runTimes);
        }

        public override void OnDestroy()
        {
            if (mMainEffect != null)
            {
                if (mMainEffect.GameObject != null)
                {
                    mMainEffect.Visible = false;
                    Projector pror = mMainEffect.GameObject.GetComponent<Projector>();
                    if (pror != null && mMat != null)
                    {
                        // Detaches and destroys the instanced copy before the saved shared
                        // material goes back on the projector, so the copy does not outlive the
                        // component.
                        Material matTemp = pror.material;
                        pror.material = null;
                        if (matTemp != null)
                        {
                            GameObject.DestroyImmediate(matTemp);
                        }
                        pror.material = mMat;
                        mMat = null;
                    }
                }
            }
            base.OnDestroy();
        }
    }
}
