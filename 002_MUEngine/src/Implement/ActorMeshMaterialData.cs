/*
 * Holds material sets, picked by index, for one renderer given beforehand through SetTargetRender.
 * Each ApplyToRender destroys the copies made by the previous call before it makes new ones, so
 * only one set's copies exist at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// Alternative material sets of one renderer ("high" or "lod"). ApplyToRender gives the target
    /// renderer fresh instances of the chosen set; Reset drops them and lets go of the renderer.
    /// </summary>
    public class ActorMeshMaterialData : MonoBehaviour
    {
        [Serializable]
        public class MaterialSet
        {
            public Material[] Materials = new Material[0];
        }

        public string mName = "";
        public MaterialSet[] MaterialSets = new MaterialSet[0];

        private Renderer mTargetRender;
        /// <summary>
        /// Holds the copies made by ApplyToRender; they are owned here and destroyed by
        /// DestroyInstances.
        /// </summary>
        private List<Material> mInstances = new List<Material>();

        public Renderer TargetRender
        {
            get { return mTargetRender; }
        }

        public void SetTargetRender(Renderer render)
        {
            mTargetRender = render;
        }

        public void ApplyToRender(int idx)
        {
            // An unset renderer, or an index outside MaterialSets, leaves both the renderer and
            // the current copies as they are.
            if (mTargetRender == null || idx < 0 || idx >= MaterialSets.Length)
            {
                return;
            }

            DestroyInstances();
            Material[] src = MaterialSets[idx].Materials;
            Material[] mats = new Material[src.Length];
            for (int i = 0; i < src.Length; ++i)
            {
                // A null slot stays null in mats, so the renderer keeps the same slot count as the
                // set.
                if (src[i] != null)
                {
                    mats[i] = new Material(src[i]);
                    mInstances.Add(mats[i]);
                }
            }
            // Assigning sharedMaterials puts these copies on the renderer as they are.
            mTargetRender.sharedMaterials = mats;
        }

        public void Reset()
        {
            DestroyInstances();
            mTargetRender = null;
        }

        private void DestroyInstances()
        {
            foreach (Material mat in mInstances)
            {
                UnityEngine.Object.Destroy(mat);
            }
            mInstances.Clear();
        }
    }
}
