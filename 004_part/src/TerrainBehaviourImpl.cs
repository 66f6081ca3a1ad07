/*
 * Runs the chunk grid behind TerrainBehaviour. It maps the hero's local position to a center
 * chunk, marks the chunks in that center's precomputed rings with a wanted level, and queues each
 * marked chunk once. ShowLogicUpdate then applies queued chunks each frame until a budget of
 * renderer toggles is spent, while ForceQueue drains the queue in one go when a full refresh is
 * asked for. Chunk IDs are row-major, row times column count plus column, and every lookup
 * converts back the same way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


class TerrainBehaviourImpl
{
    public bool isUpdateAllChunk = false;
    public System.Action<int, int, int> GetVisibleLodCallback;

    private Transform mHeroObj;
    private GameObject mTerrainXObj;
    private int mMaxRow;
    private int mMaxCol;
    private int mSize;
    /// <summary>
    /// -99 never matches a grid cell, so the first position update always counts as a move.
    /// </summary>
    private int mCurrRow = -99;
    private int mCurrCol = -99;
    private ChunkBeh[][] mChunkGrid;
    /// <summary>
    /// Levels whose ring lists are visited, in this order, by the visibility and callback passes.
    /// </summary>
    private ELod[] DefaultLod = new ELod[] { ELod.LOD_0, ELod.LOD_1, ELod.LOD_2, ELod.LOD_3 };
    /// <summary>
    /// Per-ring level: entry r names the RingChunk list that chunks at ring distance r are added
    /// to.
    /// </summary>
    private ELod[] mLodRing;
    private ChunkBeh mCenterChunkBeh = null;
    private ChunkBeh mPreCenterChunkBeh = null;

    private int mChunkRefreshMaxNum = 50;

    // 逻辑可视状态队列(chunk)
    private Queue<int> ShowLogicManager = null;
    public void Init(GameObject terrainxObj, Transform heroObj, int maxRow, int maxCol, int size, ELod[] loadarray, int MaxNum)
    {
        ShowLogicManager = new Queue<int>();
        mChunkRefreshMaxNum = MaxNum;

        mLodRing = new ELod[loadarray.Length];
        for (int i = 0; i < loadarray.Length; i++)
        {
            mLodRing[i] = loadarray[i];
        }

        mTerrainXObj = terrainxObj;
        mHeroObj = heroObj;
        mMaxRow = maxRow;
        mMaxCol = maxCol;
        mSize = size;
        mChunkGrid = new ChunkBeh[mMaxRow][];
        for (int i = 0; i < mMaxRow; i++)
        {
            mChunkGrid[i] = new ChunkBeh[mMaxCol];
            for (int j = 0; j < mMaxCol; j++)
            {
                mChunkGrid[i][j] = new ChunkBeh();
            }
        }

        // Children are taken in order, so child i becomes the chunk at row i / columns and column
        // i % columns; with 8 columns, child 19 lands at row 2, column 3. Setting LOD_NONE hides
        // every layer.
        for (int i = 0; i < mTerrainXObj.transform.childCount; i++)
        {
            Transform childTans = mTerrainXObj.transform.GetChild(i);
            int row = i / mMaxCol;
            int col = i % mMaxCol;

            mChunkGrid[row][col].Init(childTans.gameObject, i, row, col);
            mChunkGrid[row][col].CurLod = ELod.LOD_NONE;
        }

        for (int i = 0; i < mMaxRow; i++)
        {
            for (int j = 0; j < mMaxCol; j++)
            {
                mChunkGrid[i][j].RingChunk = new List<ChunkBeh>[4];

                for (int k = 0; k < 4; k++)
                {
                    mChunkGrid[i][j].RingChunk[k] = new List<ChunkBeh>();
                }

                // Several rings can share one list. With the default two LOD_3 rings, the LOD_3
                // list holds the chunk itself plus its neighbours, and the other lists stay empty.
                for (int r = 0; r < mLodRing.Length; r++)
                {
                    mChunkGrid[i][j].RingChunk[(int)mLodRing[r]].AddRange(
                        new List<ChunkBeh>(GetChunkInRing(i, j, r)));
                }
            }
        }
    }

    public void SetHero(Transform hero)
    {
        mHeroObj = hero;
    }

    /// <summary>
    /// Computed from the stored row and column; for example, row 1 and column 3 with 8 columns
    /// gives 11.
    /// </summary>
    public int GetCenterChunkID()
    {
        return mMaxCol * mCurrRow + mCurrCol;
    }

    public void GetVisibleArray()
    {        
        if (GetVisibleLodCallback == null)
        {
            return;
        }

        for (int i = 0; i < DefaultLod.Length; i++)
        {
            List<ChunkBeh> list = mCenterChunkBeh.RingChunk[(int)(DefaultLod[i])];
            for (int j = 0; j < list.Count; j++)
            {
                // Each chunk is reported once per layer, from 0 up to the integer value of its
                // ring's level.
                for (int k = 0; k <= (int)DefaultLod[i]; k++)
                {
                    GetVisibleLodCallback(list[j].mX, list[j].mY, k);
                }
            }
        }
    }

    public void OnLoadLODBundle(GameObject obj, int x, int y, int lod, bool newload)
    {
        
    }

    public void ChunkPositionUpdate()
    {
        if (mHeroObj == null ||  mTerrainXObj == null)
        {
            return;
        }

        // Position is taken in the terrain's local space, with x selecting the column and z the
        // row; for example, with 64-unit chunks, x 200 and z 70 give column 3, row 1.
        Vector3 heroloc = mTerrainXObj.transform.InverseTransformPoint(mHeroObj.transform.position);
        int currCol = (int)(heroloc.x / mSize);
        int currRow = (int)(heroloc.z / mSize);

        // A hero outside the grid is treated as standing on chunk 0, 0.
        if (currRow < 0 || currRow >= mMaxRow || currCol < 0 || currCol >= mMaxCol)
        {
            currCol = 0;
            currRow = 0;
        }

        // Same chunk as last time: the center is refreshed, but no visibility pass runs.
        if (mCurrRow == currRow && mCurrCol == currCol)
        {
            mCenterChunkBeh = mChunkGrid[currRow][currCol];
            return;
        }

        mPreCenterChunkBeh = mCenterChunkBeh;
        mCenterChunkBeh = mChunkGrid[currRow][currCol];
        mCurrRow = currRow;
        mCurrCol = currCol;

        if (TerrainXUtils.IsNotDynamicLoad)
        {
            ChunkVisibleUpdate();
        }
    }

    public void ChunkVisibleUpdate(lodType _lodType = lodType.Default)
    {
        if (mCenterChunkBeh == null)
        {
            return;
        }

        // Chunks around the old center are first asked to hide, then chunks around the new center
        // overwrite that wish. Because cacheLOD is read only when a chunk is dequeued, chunks in
        // both areas end with the new level.
        if (mPreCenterChunkBeh != null)
        {
            for (int i = 0; i < DefaultLod.Length; i++)
            {
                List<ChunkBeh> list = mPreCenterChunkBeh.RingChunk[(int)(DefaultLod[i])];
                for (int j = 0; j < list.Count; j++)
                {
                    list[j].cacheLOD = ELod.LOD_NONE;
                    Insert(list[j]);
                }
            }
        }

        for (int i = 0; i < DefaultLod.Length; i++)
        {
            List<ChunkBeh> list = mCenterChunkBeh.RingChunk[(int)(DefaultLod[i])];
            for (int j = 0; j < list.Count; j++)
            {
                switch (_lodType)
                {
                    case lodType.StoryForceHigh:
                        list[j].cacheLOD = ELod.LOD_3;
                        break;
                    // This mode caps the LOD_3 ring at LOD_2_5, which ChunkBeh applies as LOD_2.
                    case lodType.LowQualityNoLod3:
                        if (DefaultLod[i] == ELod.LOD_3)
                        {
                            list[j].cacheLOD = ELod.LOD_2_5;
                        }
                        else
                        {
                            list[j].cacheLOD = DefaultLod[i];
                        }
                        break;
                    case lodType.Default:
                        list[j].cacheLOD = DefaultLod[i];
                        break;
                }

                Insert(list[j]);
            }
        }

        // A pending full refresh drains the queue now rather than over later frames.
        if (isUpdateAllChunk)
        {
            isUpdateAllChunk = false;
            ForceQueue();
        }
    }

    /// <summary>
    /// The WaitForApply flag keeps each chunk in the queue at most once until ApplyLOD clears it.
    /// </summary>
    private void Insert(ChunkBeh chunk)
    {

        if (!chunk.WaitForApply)
        {
            ShowLogicManager.Enqueue(chunk.mID);
        }
        chunk.WaitForApply = true;
    }

    public void ShowLogicUpdate()
    {
        if (ShowLogicManager == null)
        {
            return;
        }

        if (ShowLogicManager.Count == 0)
        {
            return;
        }

        // The budget counts renderer toggles, not chunks. With a budget of 50, chunks changing 30
        // and then 25 renderers both apply and the loop stops at -5, leaving the rest for the next
        // frame; chunks with no change cost nothing.
        int trynum = mChunkRefreshMaxNum;
        while (ShowLogicManager.Count > 0 && trynum > 0)
        {
            int parse = ShowLogicManager.Dequeue();

            int row = parse / mMaxCol;
            int col = parse % mMaxCol;
            ChunkBeh chunk = mChunkGrid[row][col];
            int changeindex = chunk.ApplyLOD();
            trynum -= changeindex;
        }

    }

    private void ForceQueue()
    {
        if (ShowLogicManager == null)
        {
            return;
        }

        if (ShowLogicManager.Count == 0)
        {
            return;
        }

        while (ShowLogicManager.Count > 0)
        {
            int parse = ShowLogicManager.Dequeue();

            int row = parse / mMaxCol;
            int col = parse % mMaxCol;
            mChunkGrid[row][col].ApplyLOD();
        }
    }

    private ChunkBeh[] GetChunkInRing(int row, int col, int r)
    {
        List<ChunkBeh> listChunk = new List<ChunkBeh>();
        for (int k = 0; k < r * 2 + 1;k++ )
        {
            ChunkBeh result = GetValidChunkBeh(row - r, col - r + k);
            if (result != null)
            {
                if (!listChunk.Contains(result))
                {
                    listChunk.Add(result);
                }
            }

            result = GetValidChunkBeh(row - r + k, col - r);
            if (result != null)
            {
                if (!listChunk.Contains(result))
                {
                    listChunk.Add(result);
                }
            }

            result = GetValidChunkBeh(row + r, col - r + k);
            if (result != null)
            {
                if (!listChunk.Contains(result))
                {
                    listChunk.Add(result);
                }
            }

            result = GetValidChunkBeh(row - r + k, col + r);
            if (result != null)
            {
                if (!listChunk.Contains(result))
                {
                    listChunk.Add(result);
                }
            }
        }

        return listChunk.ToArray();
    }

    private ChunkBeh GetValidChunkBeh(int i, int j)
    {
        if (i < 0 || i >= mMaxRow || j < 0 || j >= mMaxCol)
        {
            return null;
        }
        return mChunkGrid[i][j];
    }

    /// <summary>
    /// Sets each chunk straight to LOD_3 without going through the queue; an exception from one
    /// chunk is swallowed so the rest are still processed.
    /// </summary>
    public void ShowAllChunk()
    {
        for (int i = 0; i < mMaxRow; i++)
        {
            for (int j = 0; j < mMaxCol; j++)
            {
                if (mChunkGrid[i][j] != null)
                {
                    try
                    {
                        mChunkGrid[i][j].CurLod = ELod.LOD_3;
                    }
                    catch
                    { }
                }
               
            }
        }

        // Every chunk now shows full detail, so the next position update must lay out LODs again.
        mCurrRow = -99;
        mCurrCol = -99;
    }

    /// <summary>
    /// IDs outside the grid give null.
    /// </summary>
    public ChunkBeh GetChunkBen(int chunkId)
    {
        int row = chunkId / mMaxCol;
        int col = chunkId % mMaxCol;

        return GetValidChunkBeh(row, col);
    }

}
