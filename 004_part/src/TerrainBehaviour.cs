/*
 * Acts as the Unity component front for the chunked terrain. Start splits the width into
 * mHorizontalChunkNum chunks, for example 512 / 8 = 64 units, and builds a TerrainBehaviourImpl
 * grid from the object's children. Afterwards it forwards per-frame queue work, a once-per-second
 * hero position check, and quality or story changes to that implementation. Settings made before
 * Start, namely the hero refresh flag and the visible-LOD callback, are cached here and handed
 * over when the implementation is created.
 */
using System;
using UnityEngine;
using System.Reflection;
using TerrainX;

[Obfuscation(Exclude = true)]
public class TerrainBehaviour : MonoBehaviour
{
    public bool isNeedSplit = true;
    public int mLength = 512;
    public int mWidth = 512;
    public int mHorizontalChunkNum = 8;
    public int mVerticalChunkNum = 8;
    public int mChunkRefreshMaxNum = 50;

    private bool mIsForceHigh = false;
    public bool isForceHigh
    {
        get { return mIsForceHigh; }
        set
        {
            mIsForceHigh = value;
            ChunkPositionUpdate();
            // Position is refreshed first so the visibility pass works from the current center
            // chunk.
            if (mIsForceHigh)
            {
                ChunkVisibleUpdate(lodType.StoryForceHigh);
            }
            else
            {
                ChunkVisibleUpdate(mLodType);
            }
        }
    }

    private TerrainBehaviourImpl mImpl = null;
    public bool isAfterSplit = false;
    public int mChunkSize;
    private lodType mLodType;
    public ELod[] mChunkLodArray;
    public Transform mHero;

    private TerrainXQualityLevel mTerrainQuality = TerrainXQualityLevel.medium;
    public TerrainXQualityLevel TerrainQuality
    {
        get
        {
            return this.mTerrainQuality;
        }
        set 
        {
            this.mTerrainQuality = value;
            if (mTerrainQuality == TerrainXQualityLevel.low
             || mTerrainQuality == TerrainXQualityLevel.mediumlow
             || mTerrainQuality == TerrainXQualityLevel.medium)
            {
                this.mLodType = lodType.Default;
            }
            else
            {
                this.mLodType = lodType.Default;
            }
            ChunkPositionUpdate();
            ChunkVisibleUpdate(this.mLodType);
        }
    }

    private bool cacheisUpdateAllChunk = false;

    System.Action<int, int, int> GetVisibleLodCallback;
    void Start()
    {
        // An empty ring list defaults to two LOD_3 rings, so the center chunk and its neighbours
        // within the grid get full detail.
        if (mChunkLodArray == null || mChunkLodArray.Length == 0)
        {
            mChunkLodArray = new ELod[2];
            mChunkLodArray[0] = ELod.LOD_3;
            mChunkLodArray[1] = ELod.LOD_3;
        }

        mChunkSize = mWidth / mHorizontalChunkNum;
        mImpl = new TerrainBehaviourImpl();
        // The vertical count becomes the row count and the horizontal count the column count.
        mImpl.Init(gameObject, mHero, mVerticalChunkNum, mHorizontalChunkNum, mChunkSize, mChunkLodArray, mChunkRefreshMaxNum);
        
        mImpl.isUpdateAllChunk = cacheisUpdateAllChunk;
        mImpl.GetVisibleLodCallback = GetVisibleLodCallback;
        ChunkPositionUpdate();
    }

    public Transform Hero
    {
        get { return mHero; }
        set 
        {
            // During a story sequence the main camera replaces the given transform as the point
            // the chunks follow.
            if (LightFaceEffect._isInStory)
            {
                mHero = Camera.main.transform;
            }
            else
            {
                mHero = value;
            }

            if (mImpl != null)
            {
                mImpl.SetHero(this.mHero);
                // The flag makes the next visibility pass apply its whole queue at once instead of
                // spreading it over several frames; if the center chunk did not change, the flag
                // waits for a later pass.
                mImpl.isUpdateAllChunk = true;
                mImpl.ChunkPositionUpdate();
            }
            else
            {
                // Before Start the request is kept and passed on when the implementation is built.
                cacheisUpdateAllChunk = true;
            }
        }
    }

    void Update()
    {
        if (mImpl != null)
        {
            mImpl.ShowLogicUpdate();
        }
    }

    public void ChunkPositionUpdate()
    {
        if (mImpl != null)
        {
            mImpl.ChunkPositionUpdate();
        }
    }

    public void ChunkVisibleUpdate(lodType _lodType = lodType.Default)
    {
        if (!TerrainXUtils.IsNotDynamicLoad) return;

        if (mImpl != null)
        {
            mImpl.ChunkVisibleUpdate(_lodType);
        }
    }

    void OnDisable()
    {
        // Stops the repeating position check, then leaves every chunk at full detail while the
        // component is off.
        CancelInvoke();
        if (mImpl != null)
        {
            mImpl.ShowAllChunk();
        }
    }

    void OnEnable()
    {
        // Checks the hero's chunk every second; calls made before Start has built the
        // implementation do nothing.
        InvokeRepeating("ChunkPositionUpdate", 0, 1);
    }

    public int GetCenterChunkID()
    {
        if (mImpl == null)
        {
            return -1;
        }
        else
        {
            return mImpl.GetCenterChunkID();
        }
    }

    public void InitCallbackGetVisibleArray(System.Action<int, int, int> callback)
    {
        this.GetVisibleLodCallback = callback;
        if (mImpl != null)
        {
            mImpl.GetVisibleLodCallback = callback;
        }
    }

    public void GetVisibleArray()
    {       
        if (mImpl != null)
        {
            mImpl.GetVisibleArray();
        }
    }

    public void OnLoadLODBundle(GameObject obj, int x, int y, int lod, bool newload)
    {
        if (mImpl != null)
        {
            mImpl.OnLoadLODBundle(obj, x, y, lod, newload);
        }
    }

    public GameObject GetChunkObj(int chunkId)
    {
        if (mImpl != null)
        {
           ChunkBeh chunkBeh = mImpl.GetChunkBen(chunkId);
           if (chunkBeh != null)
           {
               return chunkBeh.mChunkObj;
           }
        }

        return null;
    }

    void OnDestroy()
    {
        mHero = null;
    }

    public ChunkBeh GetChunkBeh(int chunkId)
    {
        if (mImpl != null)
        {
            return mImpl.GetChunkBen(chunkId);
        }
        return null;
    }
}
