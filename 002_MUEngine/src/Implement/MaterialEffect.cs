/*
 * Keeps one set of material parameters (a MaterialEffectInfo) together with the materials it was
 * applied to, so the same values can be written onto them again. Apply writes each float, color
 * and texture entry of the info onto one material by property name. ChangeInfoValue repeats Apply
 * for every tracked material, so edits to the info's dictionaries reach the materials only when
 * ChangeInfoValue is called.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// One applied shader swap: the info and the material instances it was put on.
    /// ChangeInfoValue puts the info's current values on those materials again.
    /// </summary>
    public class MaterialEffect
    {
        private readonly MaterialEffectInfo mInfo;
        /// <summary>
        /// Callers fill this through the Materials property; Apply skips a null element, so the
        /// list may hold destroyed or missing materials.
        /// </summary>
        private readonly List<Material> mMaterials = new List<Material>();

        internal MaterialEffect(MaterialEffectInfo info)
        {
            mInfo = info;
        }

        internal MaterialEffectInfo Info
        {
            get { return mInfo; }
        }

        internal List<Material> Materials
        {
            get { return mMaterials; }
        }

        public void ChangeInfoValue()
        {
            for (int i = 0; i < mMaterials.Count; i++)
            {
                Apply(mInfo, mMaterials[i]);
            }
        }

        /// <summary>
        /// A null dictionary is skipped, and a property missing from every dictionary keeps the
        /// material's current value.
        /// </summary>
        internal static void Apply(MaterialEffectInfo info, Material mat)
        {
            if (mat == null)
            {
                return;
            }
            if (info.materialFloatParamDic != null)
            {
                foreach (KeyValuePair<string, float> kv in info.materialFloatParamDic)
                {
                    mat.SetFloat(kv.Key, kv.Value);
                }
            }
            if (info.materialColorParamDic != null)
            {
                foreach (KeyValuePair<string, Color> kv in info.materialColorParamDic)
                {
                    mat.SetColor(kv.Key, kv.Value);
                }
            }
            if (info.materialTextureParamDic != null)
            {
                foreach (KeyValuePair<string, Texture2D> kv in info.materialTextureParamDic)
                {
                    mat.SetTexture(kv.Key, kv.Value);
                }
            }
        }
    }
}
