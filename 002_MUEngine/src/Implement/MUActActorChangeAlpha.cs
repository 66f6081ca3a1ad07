/*
 * Fades a loaded entity's alpha by swapping in an alpha-blend shader effect when triggered. The
 * effect starts at the begin alpha. Each frame it moves the _AlphaFactor material value from the
 * begin alpha to the end alpha over the span from TriggerTime to EndTime, then pushes that value
 * to the effect. The property setters create the float dictionary if it is absent, because
 * OnTrigger and Update write into it. On destroy, the entity's original shader is restored only if
 * the alpha shader is still current.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using UnityEngine;
namespace MUEngine.Implement
{
    [ActTypeName(ActType.ChangeAlpha), Obfuscation(Exclude = true), DisplayName("修改Alpha")]
    class MUActActorChangeAlpha:MUActComponent
    {
        MaterialEffectInfo info = new MaterialEffectInfo { name = "修改Alpha", shaderName = "GOE/Effect/AlphaBlend" };
        float _alpha2;
        float _alpha1 = 1f;
        float duration;
        MaterialEffect outEffect;
        public MUActActorChangeAlpha():base()
        {
        }

        /// <summary>
        /// Only the two alpha values are copied, and they go through the setters, so the copy's own
        /// info also gets its dictionary.
        /// </summary>
        protected MUActActorChangeAlpha(MUActActorChangeAlpha src) : base(src)
        {
            BeginAlpha = src.BeginAlpha;
            EndAlpha = src.EndAlpha;
        }

        public override MUActComponent CreateCopy()
        {
            return new MUActActorChangeAlpha(this);
        }

        [DisplayName("起始Alpha")]
        public float BeginAlpha
        {
            get { return _alpha1; }
            set
            {
                _alpha1 = value;
                if (info.materialFloatParamDic == null)
                {
                    info.materialFloatParamDic = new Dictionary<string, float>();
                }
            }
        }

        [DisplayName("结束Alpha")]
        public float EndAlpha
        {
            get { return _alpha2; }
            set
            {
                _alpha2 = value;
                if (info.materialFloatParamDic == null)
                {
                    info.materialFloatParamDic = new Dictionary<string, float>();
                }
            }
        }

        internal override void OnTrigger()
        {
            base.OnTrigger();

            // If the resource is not loaded, no effect is created here, and Update animates only
            // while outEffect is set.
            if (Entity.ResStatus != ResStatus.Loaded)
            {
                return;
            }

            // Resetting elapsed time makes each trigger restart the fade from the begin alpha.
            duration = 0;


            info.materialFloatParamDic["_AlphaFactor"] = _alpha1;
            outEffect = Entity.ReplaceShaderChangeValue(info);
        }

        public override void Update()
        {
            base.Update();

            if (outEffect != null)
            {
                duration += Time.deltaTime;

                // Example: begin 1, end 0, a 2-second span and 0.5 seconds elapsed give a factor
                // of 0.25 and an alpha of 0.75. Past EndTime the factor exceeds 1, but Mathf.Lerp
                // clamps it.
                float factor = duration / (EndTime - TriggerTime);
                float a = Mathf.Lerp(_alpha1, _alpha2, factor);
                info.materialFloatParamDic["_AlphaFactor"] = a;
                outEffect.ChangeInfoValue();
            }
        }

        internal override void GetResAsset(HashSet<string> setRes)
        {
        }

        internal override void PreLoad()
        {
        }

        public override void OnDestroy()
        {
            // When a different shader is current, it is left in place.
            if (Entity.CurShaderName() == info.shaderName)
            {
                Entity.OriginalShader();
            }
            base.OnDestroy();
            outEffect = null;
        }
    }
}
