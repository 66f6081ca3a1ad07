/*
 * Keeps each renderer's first-seen shared materials and, on a shader swap, gives it new material
 * instances copied from those originals with the new shader and the effect's parameters applied.
 * Because every swap starts from the stored originals rather than from what is currently shown,
 * swaps don't build on each other, and OriginalShader just puts the stored arrays back. Each swap
 * is also kept as a MaterialEffect so later float changes to its info reach its materials.
 * mCurEffect marks the active swap and drives the priority check, IsOriginalshader and
 * CurShaderName.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// Shader swaps on an entity's renderers: the original materials are kept per renderer, a
    /// swap puts instances with the new shader on them (a lower-priority swap does not replace a
    /// higher one), and OriginalShader puts the originals back.
    /// </summary>
    public class MUEntityMaterial : MUEntityComponent
    {
        /// <summary>
        /// Restore targets per renderer, filled by RecordOriginalMaterials or lazily by
        /// ReplaceShader, and emptied only by RecordOriginalMaterials and OnDestroy.
        /// </summary>
        private readonly Dictionary<Renderer, Material[]> mOriginal = new Dictionary<Renderer, Material[]>();
        /// <summary>
        /// Null means no swap is active, so any priority may swap in.
        /// </summary>
        private MaterialEffect mCurEffect;
        /// <summary>
        /// Every effect returned by ReplaceShader until ClearEffect; ChangeMaterialFloat finds
        /// effects here by their info.
        /// </summary>
        private readonly List<MaterialEffect> mEffects = new List<MaterialEffect>();

        private Renderer[] AllRenderers()
        {
            if (Entity == null || Entity.GameObject == null)
            {
                return new Renderer[0];
            }
            // Passing true includes inactive children, so hidden parts are swapped and restored
            // too.
            return Entity.GameObject.GetComponentsInChildren<Renderer>(true);
        }

        public void RecordOriginalMaterials()
        {
            mOriginal.Clear();
            Renderer[] renders = AllRenderers();
            for (int i = 0; i < renders.Length; i++)
            {
                mOriginal[renders[i]] = renders[i].sharedMaterials;
            }
        }

        /// <summary>The current (swapped) materials become the ones OriginalShader returns to.</summary>
        public void BackupOriginalMaterials()
        {
            // Whatever the renderers show now is recorded, so during a swap the swapped instances
            // become what OriginalShader restores. Clearing mCurEffect lets a swap of any priority
            // replace them.
            RecordOriginalMaterials();
            mCurEffect = null;
        }

        public MaterialEffect ReplaceShader(MaterialEffectInfo info, Renderer[] render_list = null)
        {
            // Refuses only when a different info with strictly higher priority is active. For
            // example, with priority 5 active, a priority 3 swap returns null, while priority 5 or
            // the same info replaces it.
            if (mCurEffect != null && mCurEffect.Info != info && mCurEffect.Info.Priority > info.Priority)
            {
                return null;
            }
            Shader shader = Shader.Find(info.shaderName);
            // A given list limits the swap to those renderers, and the rest keep their current
            // materials.
            Renderer[] renders = render_list ?? AllRenderers();
            MaterialEffect effect = new MaterialEffect(info);
            for (int i = 0; i < renders.Length; i++)
            {
                Renderer render = renders[i];
                if (render == null)
                {
                    continue;
                }
                // A renderer seen for the first time has its current materials taken as its
                // original.
                if (!mOriginal.ContainsKey(render))
                {
                    mOriginal[render] = render.sharedMaterials;
                }
                Material[] origin = mOriginal[render];
                Material[] swapped = new Material[origin.Length];
                for (int m = 0; m < origin.Length; m++)
                {
                    // Copying the original keeps its textures and properties; an empty slot gets a
                    // blank material made from the shader.
                    Material mat = origin[m] != null ? new Material(origin[m]) : new Material(shader);
                    mat.shader = shader;
                    MaterialEffect.Apply(info, mat);
                    swapped[m] = mat;
                    effect.Materials.Add(mat);
                }
                render.sharedMaterials = swapped;
            }
            mCurEffect = effect;
            mEffects.Add(effect);
            return effect;
        }

        public void ChangeMaterialFloat(MaterialEffectInfo info, string name, float value)
        {
            if (info.materialFloatParamDic == null)
            {
                info.materialFloatParamDic = new Dictionary<string, float>();
            }
            info.materialFloatParamDic[name] = value;
            for (int i = 0; i < mEffects.Count; i++)
            {
                if (mEffects[i].Info == info)
                {
                    mEffects[i].ChangeInfoValue();
                }
            }
        }

        public void OriginalShader(Renderer[] target_renders)
        {
            // A null list restores every recorded renderer.
            Renderer[] renders = target_renders ?? new List<Renderer>(mOriginal.Keys).ToArray();
            for (int i = 0; i < renders.Length; i++)
            {
                Material[] origin;
                if (renders[i] != null && mOriginal.TryGetValue(renders[i], out origin))
                {
                    renders[i].sharedMaterials = origin;
                }
            }
            // Only a full restore clears the active effect, so after a partial one the priority
            // check still applies.
            if (target_renders == null)
            {
                mCurEffect = null;
            }
        }

        public void ClearEffect()
        {
            // Forgets the effects without restoring anything; the renderers keep what they show.
            mEffects.Clear();
            mCurEffect = null;
        }

        public bool IsOriginalshader
        {
            get { return mCurEffect == null; }
        }

        public string CurShaderName
        {
            get
            {
                if (mCurEffect != null)
                {
                    return mCurEffect.Info.shaderName;
                }
                // With no active swap, reports the first renderer's shader, or "MU" when there is
                // none.
                Renderer[] renders = AllRenderers();
                if (renders.Length > 0 && renders[0].sharedMaterial != null && renders[0].sharedMaterial.shader != null)
                {
                    return renders[0].sharedMaterial.shader.name;
                }
                return "MU";
            }
        }

        public void SetColor(string name, Color color)
        {
            Renderer[] renders = AllRenderers();
            for (int i = 0; i < renders.Length; i++)
            {
                // Sets the colour on the shared materials in place, so every renderer using the
                // same material changes as well.
                Material[] mats = renders[i].sharedMaterials;
                for (int m = 0; m < mats.Length; m++)
                {
                    if (mats[m] != null)
                    {
                        mats[m].SetColor(name, color);
                    }
                }
            }
        }

        public override void OnDestroy()
        {
            mOriginal.Clear();
            ClearEffect();
        }
    }
}
