/*
 * Swaps a placed object between its high and low quality versions as its terrain chunk changes
 * detail. On Start it finds the terrain behaviour by scene path, looks up its chunk by chunkID and
 * the layer slot selfLod, subscribes SetLOD to that layer's change event, and applies the chunk's
 * current level at once. OnEnable, OnDisable and OnDestroy keep the subscription in step with the
 * component's life, and IsRegister guards against adding the handler twice.
 */
using System;
using UnityEngine;
using System.Reflection;

[Obfuscation(Exclude = true)]
public class ObjectLOD : MonoBehaviour
{
    public static bool isForceLow = false;
    public static bool isForceHigh = false;
    public bool isTerrain = false;
    public bool isNeedMid = false;
    public GameObject HighQuality;
    public GameObject MidQuality;
    public GameObject LowQuality;  

    public int chunkID;
    public int selfLod;

    private ChunkBeh parentChunk;
    private XLod parentLod;

    private TerrainBehaviour tb = null;
    private bool IsRegister = false;

    public void Start()
    {
        // In the editor no lookup happens, so parentLod stays null and the enable and disable
        // hooks also do nothing.
        if (Application.isEditor)
        {
            return;
        }

        IsRegister = false;
        GameObject obj = GameObject.Find("terrain/TerrainX");
        if (obj != null)
        {
            tb = obj.GetComponent<TerrainBehaviour>();
        }

        if (tb != null)
        {
            this.parentChunk = tb.GetChunkBeh(this.chunkID);
        }

        if (parentChunk != null)
        {
            this.parentLod = parentChunk.mPrecastLodList[this.selfLod];
        }

        if (parentLod != null)
        {
            parentLod.ChangeObjectLod += new XLod.ObjectLODHandler(SetLOD);
            IsRegister = true;
            SetLOD((ELod)this.selfLod, this.parentChunk.CurLod);
        }
    }

    public void OnEnable()
    {
        if (Application.isEditor)
        {
            return;
        }

        // Re-subscribes only after Start has resolved the layer; the first enable runs before
        // Start and leaves the work to it.
        if (parentLod != null && !IsRegister)
        {
            parentLod.ChangeObjectLod += new XLod.ObjectLODHandler(SetLOD);
            IsRegister = true;
            SetLOD((ELod)this.selfLod, this.parentChunk.CurLod);
        }
    }

    public void OnDisable()
    {
        if (parentLod != null && IsRegister)
        {
            // A new delegate for the same instance and method compares equal, so this removes the
            // one added earlier.
            parentLod.ChangeObjectLod -= new XLod.ObjectLODHandler(SetLOD);
            IsRegister = false;
        }
    }

    public void OnDestroy()
    {
        if (parentLod != null && IsRegister)
        {
            parentLod.ChangeObjectLod -= new XLod.ObjectLODHandler(SetLOD);
            IsRegister = false;
        }
    }

    public void PreBuild()
    {
        if (gameObject.name.Contains("_LOD_0"))
        {
            this.isTerrain = true;
        }
        else
        {
            this.isTerrain = false;
        }
    }

    public void OpenAllLOD()
    {
        if (HighQuality != null)
            HighQuality.SetActive(true);
        if (MidQuality != null)
            MidQuality.SetActive(true);
        if (LowQuality != null)
            LowQuality.SetActive(true);
    }

    public void OpenHighLOD()
    {
        if (HighQuality != null)
            HighQuality.SetActive(true);
        if (MidQuality != null)
            MidQuality.SetActive(false);
        if (LowQuality != null)
            LowQuality.SetActive(false);
    }

    public void CopyObjectLOD(ObjectLOD source)
    {
        HighQuality = source.HighQuality;
        LowQuality = source.LowQuality;
    }

    private int SetActive(GameObject obj, bool active)
    {
        if (obj.activeSelf == active)
        {
            return 0;
        }
        obj.SetActive(active);
        return 1;
    }

    /// <summary>
    /// Shows LowQuality when the object's own layer is at or above the chunk level, and HighQuality
    /// otherwise; MidQuality is untouched. Returns how many objects flipped their active state,
    /// from 0 to 2, and does nothing unless both versions exist.
    /// </summary>
    public int SetLOD(ELod selfLod, ELod LodLevel)
    {
        int num = 0;
        if (HighQuality == null || LowQuality == null)
        {
            return num;
        }

        if (selfLod >= LodLevel)
        {
            num += SetActive(HighQuality, false);
            num += SetActive(LowQuality, true);
        }
        else if (selfLod < LodLevel)
        {
            num += SetActive(HighQuality, true);
            num += SetActive(LowQuality, false);
        }

        return num;
    }
}
