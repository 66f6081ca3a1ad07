/*
 * Recolours the `_LColor` property of this object's renderers with a LightArea's colour while the
 * object is inside that area, and restores the colour read at Start once it leaves. Setting
 * `LightArea` applies the colour at once. From 0.5 s after Start, InvokeUpdate runs every 0.02 s
 * and asks the area whether the position is still inside; when it is not, InvokeUpdate clears the
 * area and resets the colour.
 */
using System;
using UnityEngine;

[System.Reflection.Obfuscation(Exclude = true)]
[AddComponentMenu("GOWE/LightAreaObject")]
public class LightAreaObject : MonoBehaviour
{
    private Color mLightColor;
    private Renderer[] mRendererArray;
    private LightArea mLightArea;
    private TerrainBehaviour mTerrain;

    public LightArea LightArea
    {
        get
        {
            return this.mLightArea;
        }
        set
        {
            this.mLightArea = value;
            SetAreaLight();
        }
    }

    private void Start()
    {
        // The renderer list is fixed here, so renderers added to the hierarchy later are neither
        // recoloured nor reset.
        this.mRendererArray = base.GetComponentsInChildren<Renderer>();
        if (this.mRendererArray != null && this.mRendererArray.Length > 0)
        {
            for (int i = 0; i < this.mRendererArray.Length; i++)
            {
                for (int j = 0; j < this.mRendererArray[i].sharedMaterials.Length; j++)
                {
                    if (mRendererArray[i].sharedMaterials[j].HasProperty("_LColor"))
                    {
                        this.mLightColor = this.mRendererArray[i].sharedMaterials[j].GetColor("_LColor");
                        // The break exits only the material loop, so `mLightColor` ends up as the
                        // `_LColor` of the last renderer that has one. That single colour is later
                        // restored on every renderer.
                        break;
                    }
                }
            }
        }

        this.mTerrain = UnityEngine.Object.FindObjectOfType(typeof(TerrainBehaviour)) as TerrainBehaviour;

        base.InvokeRepeating("InvokeUpdate", 0.5f, 0.02f);
    }

    private void InvokeUpdate()
    {
        if (mLightArea == null)
            return;

        if (!this.mLightArea.IsInArea(gameObject.transform.position))
        {
            // This writes the field rather than the property, so SetAreaLight is not run with a
            // null area. A LightArea's Update can claim the object again on a later frame.
            this.mLightArea = null;
            ResetColor();
            return;
        }
    }

    private void OnDestroy()
    {
        if (this.mTerrain != null)
        {
            this.mTerrain = null;
        }
        this.mLightArea = null;
    }

    private void SetAreaLight()
    {
        if (this.mRendererArray != null && this.mRendererArray.Length > 0)
        {
            for (int i = 0; i < this.mRendererArray.Length; i++)
            {
                for (int j = 0; j < this.mRendererArray[i].sharedMaterials.Length; j++)
                {
                    if (mRendererArray[i].sharedMaterials[j].HasProperty("_LColor"))
                    {
                        // The renderer's own copies, so other objects using the same material
                        // keep their colour.
                        this.mRendererArray[i].materials[j].SetColor("_LColor", this.mLightArea.mLightColor);
                    }
                }
            }
        }
    }

    private void ResetColor()
    {
        if (this.mRendererArray != null && this.mRendererArray.Length > 0)
        {
            for (int i = 0; i < this.mRendererArray.Length; i++)
            {
                for (int j = 0; j < this.mRendererArray[i].sharedMaterials.Length; j++)
                {
                    if (mRendererArray[i].sharedMaterials[j].HasProperty("_LColor"))
                    {
                        // The same per-renderer material copies that SetAreaLight changed are
                        // written back to the colour captured in Start.
                        this.mRendererArray[i].materials[j].SetColor("_LColor", this.mLightColor);
                    }
                }
            }
        }
    }
}
