/*
 * Keeps the tint colors and the two change-color switches of one actor element and writes them
 * into its renderers' shared materials. Setters only record values and raise dirty flags. The
 * writes happen once the sub-mesh reports its resources ready, either right away or on a later
 * UpdateColor call, and clearing the dirty flag means each change is written once. Body elements
 * receive both colors and switches, hair elements receive only colors, and any other part type
 * receives nothing.
 */
using UnityEngine;
using MUEngine ;

namespace MUEngine.Implement
{
    class GOEActorElementColorLogic
    {
        IGOEActorComponentSubMesh mSubMesh;
        /// <summary>
        /// Raised by SetEnableChangeColor and cleared once the switches reach the materials.
        /// </summary>
        bool mEnableChangeColorDirty = false ;

        public GOEActorElementColorLogic()
        {
            Reset();
        }

        /// <summary>
        /// Four slots, so color indices must be 0 to 3; all start white.
        /// </summary>
        Color [] mColors = new Color[] { Color.white , Color.white ,Color.white, Color.white };
        bool mColorDirty = false;
        /// <summary>
        /// Values set before Init stay pending until UpdateColor, because the updates return early
        /// while mSubMesh is null.
        /// </summary>
        public void Init( IGOEActorComponentSubMesh sub_mesh, EPlayerElement part_type)
        {
            mSubMesh = sub_mesh;
            mPartType = part_type;
        }

        public void Release()
        {
            Reset();
        }

        bool mEnableShaderChangeColor1 = true;
        bool mEnableShaderChangeColor2 = true;

        /// <summary>
        /// Count matches no case in the update switches, so an element that was never initialised
        /// writes nothing.
        /// </summary>
        EPlayerElement mPartType = EPlayerElement.Count;
        /// <summary>
        /// Also runs from the constructor; the field initialisers have already created mColors by
        /// then.
        /// </summary>
        void Reset()
        {
            mSubMesh = null;
            mPartType = EPlayerElement.Count;
            mEnableShaderChangeColor1 = true;
            mEnableShaderChangeColor2 = true;
            for (int i = 0; i < mColors.Length; ++i)
            {
                mColors[i] = Color.white;
            }
            mColorDirty = false;
            mEnableChangeColorDirty = false ;
        }

        public void SetColor(Color color, int index)
        {
            mColors[index] = color;
            mColorDirty = true;
            updateMaterialColor();
        }

        /// <summary>
        /// clrs must have at least as many entries as indices; the color clrs[i] goes to slot
        /// indices[i]. An empty indices array changes nothing and marks nothing dirty.
        /// </summary>
        public void ChangeColors(Color[] clrs, int[] indices)
        {
            for ( int i = 0; i < indices.Length ; ++ i )
            {
                Color color = clrs [ i ];
                int index = indices[i];
                mColors[index] = color;
            }
            if ( indices.Length > 0 )
            {
                mColorDirty = true;
                updateMaterialColor();
            }
        }

        public void SetEnableChangeColor(bool enable1, bool enable2)
        {
            mEnableShaderChangeColor1 = enable1;
            mEnableShaderChangeColor2 = enable2;
            mEnableChangeColorDirty = true;
            updateEnableChangeColor();
        }

        /// <summary>
        /// Call this again after the sub-mesh resources become ready, to apply changes that were
        /// made earlier.
        /// </summary>
        public void UpdateColor()
        {
            updateEnableChangeColor();
            updateMaterialColor();
        }
        void updateMaterialColor()
        {
            // While not ready, the dirty flag stays set so a later call can apply the colors.
            if (mSubMesh == null || !mSubMesh.IsResReady)
            {
                return ;
            }
            if (!mColorDirty)
            {
                return;
            }
            // The flag is cleared before the walk, so a walk that writes nothing still counts as
            // done.
            mColorDirty = false;
            switch (mPartType)
            {
                case EPlayerElement.BodyElement:
                    // The int passed here is only carried through to the callback, which ignores
                    // it.
                    mSubMesh.WalkMaterialData<int>(GOEActorElemLodLevel.All, SetBodyColor_OnWalk, 0);
                    break;
                case EPlayerElement.HairElement:
                    mSubMesh.WalkMaterialData<int>(GOEActorElemLodLevel.All, SetHairColor_OnWalk, 0);
                    break;
            }
        }

        void SetBodyColor_OnWalk(ActorMeshMaterialData mat_dat, int dummy)
        {
            if ( mat_dat.TargetRender == null )
            {
                return ;
            }
            // Writing to sharedMaterials changes the material objects directly, so every renderer
            // that uses them sees the change.
            Material[] target = mat_dat.TargetRender.sharedMaterials;
            setBodyColor(target);
        }

        void SetHairColor_OnWalk(ActorMeshMaterialData mat_dat, int dummy)
        {
            if (mat_dat.TargetRender == null)
            {
                return;
            }
            Material[] target = mat_dat.TargetRender.sharedMaterials;
            setHairColor(target);
        }

        void updateEnableChangeColor()
        {
            if (mSubMesh == null || !mSubMesh.IsResReady)
            {
                return;
            }
            if (!mEnableChangeColorDirty )
            {
                return;
            }
            mEnableChangeColorDirty = false;
            // Only body elements get the switches.
            switch (mPartType)
            {
                case EPlayerElement.BodyElement:
                    mSubMesh.WalkMaterialData<int>(GOEActorElemLodLevel.All, SetEnableChangeColor_OnWalk, 0);
                    break;
            }
        }

        void SetEnableChangeColor_OnWalk(ActorMeshMaterialData mat_dat, int dummy)
        {
            if (mat_dat.TargetRender == null)
            {
                return;
            }
            Material[] target = mat_dat.TargetRender.sharedMaterials;
            setEnableChangeColor(target);
        }

        void setBodyColor(Material[] target)
        {
            GOEActorUtils.SetBodyColor( target , mColors );
        }

        void setHairColor(Material[] target)
        {
            GOEActorUtils.SetHairColor( target , mColors );
        }

        void setEnableChangeColor(Material[] target)
        {
            if (target == null)
            {
                return;
            }
            for (int i = 0; i < target.Length; ++i)
            {
                if (target[i] != null)
                {
                    // Each switch becomes 1 or 0, and only on materials that declare the property.
                    if (target[i].HasProperty("_EnableColor1"))
                        target[i].SetFloat("_EnableColor1", mEnableShaderChangeColor1 ? 1 : 0);
                    if (target[i].HasProperty("_EnableColor2"))
                        target[i].SetFloat("_EnableColor2", mEnableShaderChangeColor2 ? 1 : 0);
                    // The keyword stays on while either switch is enabled. E.g. (false, true)
                    // writes 0 and 1 and keeps ENABLE_CHANGECOLOR on, while (false, false) turns
                    // it off.
                    if (mEnableShaderChangeColor1 || mEnableShaderChangeColor2)
                    {
                        target[i].EnableKeyword("ENABLE_CHANGECOLOR");
                    }
                    else
                    {
                        target[i].DisableKeyword("ENABLE_CHANGECOLOR");
                    }
                }
            }
        }


    }
}
