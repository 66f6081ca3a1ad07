/*
 * Tracks one terrain chunk's level of detail. Init sorts the chunk object's children named LOD_0
 * to LOD_3 into four layer slots. The grid code then stores a wanted level in cacheLOD, queues the
 * chunk, and later calls ApplyLOD, which pushes that level through CurLod. Setting CurLod enables
 * the renderers of each layer at or below the level, disables the rest, and passes the level to
 * the shown layers' object handlers, counting renderer toggles in changenum.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChunkBeh
{
    public GameObject mChunkObj;
    public int mID;
    public XLod[] mPrecastLodList;
    static string lod0 = "LOD_0";
    static string lod1 = "LOD_1";
    static string lod2 = "LOD_2";
    static string lod3 = "LOD_3";
    private ELod mlod = ELod.LOD_NONE;
    /// <summary>
    /// Wanted level, read only when ApplyLOD runs; until then it may differ from the applied level
    /// held in mlod.
    /// </summary>
    public ELod cacheLOD = ELod.LOD_NONE;

    public static bool ChunkEqual(ChunkBeh a, ChunkBeh b)
    {
        if (a.mID == b.mID)
        {
            return true;
        }
        return false;
    }

    //临接chunkBeh
    public List<ChunkBeh>[] RingChunk;

    /// <summary>
    /// Set while the chunk's ID waits in the refresh queue so the chunk is queued only once;
    /// ApplyLOD clears it.
    /// </summary>
    public bool WaitForApply = false;

    public int mX;
    public int mY;

    public void Init(GameObject chunkobj, int id, int x, int y)
    {
        WaitForApply = false;

        mID = id;
        mX = x;
        mY = y;
        mChunkObj = chunkobj;

        // A slot stays null when no child carries its name, and the later loops skip null slots.
        mPrecastLodList = new XLod[4];
        for (int i = 0; i < mChunkObj.transform.childCount; i++)
        {
            XLod lod = new XLod();

            Transform childTrans = mChunkObj.transform.GetChild(i);
            GameObject childobj = childTrans.gameObject;

                // Object and renderer lists come from the first grandchild only; a child with no
                // children of its own keeps both lists null.
                if (childobj.transform.childCount != 0)
                {
                    ObjectLODCollection ObjectSysCollection = childobj.transform.GetChild(0).GetComponent<ObjectLODCollection>();
                    if (ObjectSysCollection != null)
                    {
                        lod.LodArr = ObjectSysCollection.ObjectLodArray;
                    }
                    else
                    {
                        lod.LodArr = null;
                    }

                    LodRendererCollection rendererCollection = childobj.transform.GetChild(0).GetComponent<LodRendererCollection>();
                    if (rendererCollection != null)
                    {
                        lod.RendererArr = rendererCollection.RendererArray;
                    }
                    else
                    {
                        lod.RendererArr = null;
                    }
                }

            // Children with other names are dropped. Only the LOD_0 layer keeps its renderers on,
            // so a fresh chunk shows just its base layer.
            if (childobj.name.Equals(lod0))
            {
                lod.mLod = ELod.LOD_0;
                mPrecastLodList[0] = lod;
            }
            else if (childobj.name.Equals(lod1))
            {
                SetActiveToSetRendererEnable(lod, false);
                lod.mLod = ELod.LOD_1;
                mPrecastLodList[1] = lod;
            }
            else if (childobj.name.Equals(lod2))
            {
                SetActiveToSetRendererEnable(lod, false);
                lod.mLod = ELod.LOD_2;
                mPrecastLodList[2] = lod;
            }
            else if (childobj.name.Equals(lod3))
            {
                SetActiveToSetRendererEnable(lod, false);
                lod.mLod = ELod.LOD_3;
                mPrecastLodList[3] = lod;
            }
        }
    }

    /// <summary>
    /// Returns the number of renderers switched by this call, which is why changenum is reset
    /// first; object switches made by the handlers are not counted.
    /// </summary>
    public int ApplyLOD()
    {
        WaitForApply = false;
        if (cacheLOD != mlod)
        {
            changenum = 0;
            this.CurLod = cacheLOD;
            return changenum;
        }
        return 0;
    }

    public ELod CurLod
    {
        get { return mlod; }
        set
        {
            if (mlod != value)
            {
                // Since LOD_2_5 is stored as LOD_2, a cached LOD_2_5 still differs from mlod, and
                // every ApplyLOD reruns this pass.
                if (value == ELod.LOD_2_5)
                {
                    mlod = ELod.LOD_2;
                }
                else
                {
                    mlod = value;    
                }                

                for (int i = 0; i < mPrecastLodList.Length; i++)
                {
                    XLod lod = mPrecastLodList[i];
                    if (lod != null)
                    {
                        if (lod.mLod > mlod)
                        {
                            SetActiveToSetRendererEnable(lod, false);
                        }

                        if (lod.mLod <= mlod)
                        {
                            SetActiveToSetRendererEnable(lod, true);
                            lod.ChangeObjectLodFunc(mlod);
                        }
                    }
                }

                return;
            }

            // Assigning the current level again does nothing, except for LOD_NONE, which disables
            // all layers' renderers again; this is the branch Init's LOD_NONE call takes, since a
            // new chunk already holds LOD_NONE.
            if (value == ELod.LOD_NONE)
            {
                for (int i = 0; i < mPrecastLodList.Length; i++)
                {
                    XLod lod = mPrecastLodList[i];
                    if (lod != null)
                    {
                        SetActiveToSetRendererEnable(lod, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Names follow Chunk_&lt;id&gt;_&lt;layer&gt;, one for each present layer at or below the
    /// applied level.
    /// </summary>
    public string[] GetVisibleLod()
    {
        List<string> list = new List<string>();
        for (int i = 0; i < mPrecastLodList.Length; i++)
        {
            XLod lod = mPrecastLodList[i];
            if (lod != null)
            {
                if (lod.mLod <= mlod)
                {
                    list.Add("Chunk_" + mID.ToString() + "_" + lod.mLod.ToString());
                }
            }
        }

        return list.ToArray();
    }

    private int changenum = 0;
    /// <summary>
    /// Counts only renderers whose state actually flips; null renderers and layers without a list
    /// are skipped.
    /// </summary>
    private void SetActiveToSetRendererEnable(XLod lod, bool isActive)
    {
        if (lod.RendererArr != null)
        {
            for (int j = 0; j < lod.RendererArr.Length; j++)
            {
                Renderer r = lod.RendererArr[j];
                if (r != null)
                {
                    if (r.enabled != isActive)
                    {
                        r.enabled = isActive;
                        changenum++;
                    }
                }
            }
        }
    }
}
