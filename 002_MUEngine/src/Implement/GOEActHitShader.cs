/*
 * Swaps the shaders of the act's entity when the act triggers and, for the death effect, fades a
 * material alpha each frame until the act's time span runs out, then puts the original shaders
 * back on destroy. OnTrigger picks the shared effect info and records which renderers it changed,
 * and Update and OnDestroy both depend on those two values. With ShaderType 1, OnTrigger, Update
 * and OnDestroy each return right after their base call, so no shader work happens for that type.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

namespace MUEngine.Implement
{
    [ActTypeName(ActType.ChangeShader)]
    [DisplayName("更换Shader")]
    [Obfuscation(Exclude = true)]
    internal class GOEActHitShader : MUActComponent
    {
        private const string HitShaderName = "GOE/Character/Role Hit";

        /// <summary>
        /// Shared by every instance of this component; its texture dictionary is empty, so no
        /// texture parameters come with the swap.
        /// </summary>
        private static MaterialEffectInfo blinkShader = new MaterialEffectInfo()
        {
            shaderName = HitShaderName,
            name = "被击闪光",
            materialTextureParamDic = new Dictionary<string, Texture2D>(),
        };
        
        private const string DeadShaderName = "GOE/PBRStandard_ACT_Alpha";

        /// <summary>
        /// Also static and shared; Update and OnTrigger pass this same object to
        /// ChangeMaterialFloat when setting the fade alpha.
        /// </summary>
        private static MaterialEffectInfo deathShader = new MaterialEffectInfo()
        {
            shaderName = DeadShaderName,
            name = "死亡消解",
            materialTextureParamDic = new Dictionary<string, Texture2D>(),
        };

        public GOEActHitShader()
        {
        }

        private const string TargetMaterialname = "";

        /// <summary>
        /// Copies only ShaderType, so the copy's localTime, curInfo and renderer list start fresh.
        /// </summary>
        protected GOEActHitShader(GOEActHitShader src)
            : base(src)
        {
            ShaderType = src.ShaderType;
        }

        public override MUActComponent CreateCopy()
        {
            return new GOEActHitShader(this);
        }

        private int mShaderType = 1;

        [DisplayName("效果1击中 / 效果2死亡")]
        public int ShaderType { get { return mShaderType; } set { mShaderType = value; } }

        /// <summary>
        /// Seconds since the trigger, summed from Time.deltaTime in Update and reset in OnDestroy.
        /// </summary>
        private float localTime = 0;

        /// <summary>
        /// Set in OnTrigger; Update and OnDestroy compare its shaderName with the entity's current
        /// shader to tell whether the swap is still in effect.
        /// </summary>
        private MaterialEffectInfo curInfo;

        internal override void OnTrigger()
        {
            base.OnTrigger();
            if (ShaderType == 1)
            {
                return;
            }
            switch (ShaderType)
            {
                case 1:
                    curInfo = blinkShader;
                    break;
                case 2:
                    curInfo = deathShader;
                    break;
            }

            // If the entity is not an MUActorEntity, canReplace stays null and null is passed to
            // ReplaceShader and later to OriginalShader.
            var entity = mEntityAct.Entity as MUActorEntity;
            Renderer[] canReplace = null;
            if (entity != null)
            {
                canReplace = entity.GetRenderCanReplaceShader();
            }

            // Kept so OnDestroy restores the same renderers that were changed here.
            mChangedRenderList = canReplace;
            mEntityAct.Entity.ReplaceShader(curInfo, canReplace);

            if (mShaderType == 2)
            {
                // Starts the fade fully opaque before Update begins lowering the alpha.
                mEntityAct.Entity.ChangeMaterialFloat(deathShader, "_HeroAlpha", 1.0f);
            }
        }

        internal override void GetResAsset(HashSet<string> setRes)
        {
        }

        private Renderer[] mChangedRenderList;

        public override void Update()
        {
            base.Update();
            if (ShaderType == 1)
            {
                return;
            }
            localTime += UnityEngine.Time.deltaTime;
            // With TriggerTime 0 and EndTime 2, LifeOver is set on the first frame where localTime
            // passes 2; a span of zero or less never ends the act by time.
            if (localTime > (EndTime - TriggerTime) && (EndTime - TriggerTime) > 0)
            {
                LifeOver = true;
            }
            // Fades only while this shader is still the current one. Alpha = 1 - localTime /
            // span, e.g. TriggerTime 0, EndTime 2, localTime 0.5 gives 0.75.
            if (mShaderType == 2 && mEntityAct.Entity.CurShaderName() == curInfo.shaderName)
            {
                mEntityAct.Entity.ChangeMaterialFloat(deathShader, "_HeroAlpha", 1 - localTime / (EndTime - TriggerTime));
            }
        }

        public override void OnDestroy()
        {
            // Cleared before the early return, so a later trigger of this instance fades from zero
            // for every shader type.
            localTime = 0;
            base.OnDestroy();
            if (ShaderType == 1)
            {
                return;
            }
            // If another shader has since replaced this one, the restore is skipped and
            // mChangedRenderList is left as it is.
            if (mEntityAct.Entity.CurShaderName() == curInfo.shaderName)
            {
                mEntityAct.Entity.OriginalShader(mChangedRenderList);
                mChangedRenderList = null;
            }
        }

        internal override void PreLoad()
        {
        }
    }
}
