/*
 * Lazily creates one MUEntityMaterial on the entity and forwards shader replacement,
 * original-material backup and restore, and float and color changes to it. When the game object
 * loads, it collects every ActorMeshMaterialData in the children, binds each to its Renderer and
 * applies the stored material index. SetCurMeshMaterials only records the index until that
 * collection has been made. OnDestroyObject restores, clears and removes the material component
 * and empties the collection, so the next load gathers the children again. The two preset effect
 * infos are static and shared by all instances, so their parameters are overwritten just before
 * each replace.
 */
using MUEngine;
using System.Collections.Generic;
using UnityEngine;

namespace MUEngine.Implement
{
    internal class MUEntityMaterialComponent : MUEntityComponent
    {
        const string DissolveShaderName = "GOE/PBRDissolve";
        /// <summary>
        /// Static and shared by every instance of this component, so PlayDissolve rewrites its
        /// _time entry before each use.
        /// </summary>
        static MaterialEffectInfo DissolveShader = new MaterialEffectInfo
        {
            shaderName = DissolveShaderName,
            name = "溶解消失",
            bTransparent = true,
            Priority = EShaderPriority.BuffShader,
            materialFloatParamDic = new Dictionary<string, float>(),
        };

        const string FlowLightShaderName = "GOE/PBRFlowLight";
        static MaterialEffectInfo FlowLightShader = new MaterialEffectInfo
        {
            shaderName = FlowLightShaderName,
            Priority = EShaderPriority.BuffShader,
            materialColorParamDic = new Dictionary<string, Color>(),
            materialFloatParamDic = new Dictionary<string, float>(),
            name = "表面颜色",

        };
        public void PlayDissolve()
        {
            // Records the level time at the moment of the call as the _time parameter, then
            // applies the effect with that value.
            DissolveShader.materialFloatParamDic["_time"] = Time.timeSinceLevelLoad;
            ReplaceShader(DissolveShader);
        }
        public void ChangeMaterialColor(string color, float strength)
        {
            // HexToColor converts the color string into the _LColor value, and strength goes into
            // _L before the shared info is applied.
            FlowLightShader.materialColorParamDic["_LColor"] = MathUtil.HexToColor(color);
            FlowLightShader.materialFloatParamDic["_L"] = strength;
            ReplaceShader(FlowLightShader);
        }
        internal override void OnLoadGameObject()
        {
            InitAttachMeshMaterialImpl();
            // Applies the last requested index, including one that was set before the object
            // loaded.
            SetCurMeshMaterials(mUsingCurMeshMaterialsIdx);
        }

        int mUsingCurMeshMaterialsIdx = 0;
        List<ActorMeshMaterialData> mAttachMeshMaterials;
        bool mAttachMeshMaterialInited = false;
        /// <summary>
        /// The flag makes this run once per load and is cleared only by OnDestroyObject. A child
        /// with no Renderer gets null from GetComponent, and that null is passed to SetTargetRender
        /// as is.
        /// </summary>
        private void InitAttachMeshMaterialImpl()
        {
            if(mAttachMeshMaterialInited)
            {
                return;
            }
            if (mAttachMeshMaterials == null)
            {
                mAttachMeshMaterials = new List<ActorMeshMaterialData>();
                var datas = Entity.GameObject.GetComponentsInChildren<ActorMeshMaterialData>();
                Renderer render;
                foreach (var v in datas)
                {
                    render = v.gameObject.GetComponent<Renderer>();
                    v.SetTargetRender(render);
                    mAttachMeshMaterials.Add(v);
                }
                mAttachMeshMaterialInited = true;
            }
        }
        MUEntityMaterial mMaterialMat;
        /// <summary>
        /// Originals are restored with a null target list and effects are cleared before the
        /// component is removed from the entity. Resetting the list and the flag lets the next
        /// OnLoadGameObject collect the children again.
        /// </summary>
        public void OnDestroyObject()
        {
            if (mMaterialMat != null)
            {
                mMaterialMat.OriginalShader(null);
                mMaterialMat.ClearEffect();
                Entity.DelComponent(mMaterialMat);

                mMaterialMat = null;
            }
            mAttachMeshMaterials = null;
            mAttachMeshMaterialInited = false;
        }
        public void SetCurMeshMaterials(int idx)
        {
            mUsingCurMeshMaterialsIdx = idx;
            // Before initialization the index is only stored here, and OnLoadGameObject applies it
            // later.
            if (!mAttachMeshMaterialInited) return;
            if(mAttachMeshMaterials != null)
            {
                foreach(var v in mAttachMeshMaterials)
                {
                    v.ApplyToRender(idx);
                }
            }
        }

        /// <summary>
        /// Creates the material component on first use, so the call always has a target.
        /// ReplaceShaderChangeValue follows the same path but returns the resulting MaterialEffect.
        /// </summary>
        public void ReplaceShader(MaterialEffectInfo info, Renderer[] render_list = null)
        {
            if (mMaterialMat == null)
            {
                mMaterialMat = MUEntityComponent.Add<MUEntityMaterial>(this.Entity);
            }
            mMaterialMat.ReplaceShader(info, render_list);
        }
        internal MaterialEffect ReplaceShaderChangeValue(MaterialEffectInfo info, Renderer[] render_list = null)
        {
            if (mMaterialMat == null)
            {
                mMaterialMat = MUEntityComponent.Add<MUEntityMaterial>(this.Entity);
            }
            return mMaterialMat.ReplaceShader(info, render_list);
        }

        public void ChangeMaterialFloat(MaterialEffectInfo info, string propertyName, float value)
        {
            // Does nothing until some effect has created the material component.
            if (mMaterialMat == null) return;
            mMaterialMat.ChangeMaterialFloat(info, propertyName, value);
        }

        //把当前的材质缓存,用于还原
        public void ReplaceOriginalShader(MaterialEffectInfo info)
        {
            if (mMaterialMat == null)
            {
                mMaterialMat = MUEntityComponent.Add<MUEntityMaterial>(this.Entity);
            }
            mMaterialMat.ReplaceShader(info);
            mMaterialMat.BackupOriginalMaterials();
        }
        public void RecordOriginalShader()
        {
            if (mMaterialMat != null)
            {
                mMaterialMat.RecordOriginalMaterials();
            }
        }
        public void OriginalShader(Renderer[] target_renders)
        {
            if (mMaterialMat == null) return;
            mMaterialMat.OriginalShader(target_renders);
        }
        public bool IsOriginalShader()
        {
            // With no material component nothing has been replaced, so this reports the original
            // state, and CurShaderName returns the fixed name "MU".
            if (mMaterialMat == null) return true;
            return mMaterialMat.IsOriginalshader;
        }
        public string CurShaderName()
        {
            if (mMaterialMat == null) return "MU";
            return mMaterialMat.CurShaderName;
        }
        public void SetColor(string name,Color color)
        {
            if(mMaterialMat == null)
            {
                mMaterialMat = MUEntityComponent.Add<MUEntityMaterial>(this.Entity);
            }

            mMaterialMat.SetColor(name, color);
        }
    }
}
