/*
 * Works out which heightmap tile of a grid covering `maxTerrainWidth` the hero stands on, as the
 * first step of building sub-terrain from that heightmap. Init needs `mHero`, computes the tile
 * index, fetches the heightmap and returns false when there is no hero or no heightmap.
 */
using UnityEngine;

public class InfiniteTerrain
{
    public int maxTerrainWidth = 4096;
    public int maxTerrainHeight = 4096;
    public int maxTerrainLength = 1024;
    public int heightmapSize = 1024;
    private const int chunkSize = 128;
    private const int chunkSizeInPreHeightmap = 8;

    private Transform mHero;
    private GameObject mRoot;
    public bool Init()
    {
        if(mHero == null)
        {
            Debug.LogError("InfiniteTerrain not hero!");
            return false;
        }
        int heightmapIndex = GetHeightmapIndex();
        Texture2D heightmap = GetHeightmap(heightmapIndex);

        if (!GenerateSubTerrain(heightmap))
        {
            return false;
        }
        return true;
    }

    private Texture2D GetHeightmap(int idx)
    {
        return null;
    }

    private bool GenerateSubTerrain(Texture2D heightmap)
    {
        if(heightmap == null)
        {
            Debug.LogError("InfiniteTerrain :: GenerateSubTerrain  heightmap is null !!!");
            return false;
        }

        return true;
    }

    private void GenerateChunk()
    {

    }

    private int GetChunkIndex()
    {
        return -1;
    }

    private int GetHeightmapIndex()
    {
        if (mHero == null)
        {
            return -1;
        }

        Vector3 pos = mHero.position;
        int width = (int)pos.x / heightmapSize;
        int col = (int)pos.z / heightmapSize;

        // The tiles are indexed row-major with `maxTerrainWidth / heightmapSize` tiles per row (4
        // by default). For a hero at x 1500, z 2100, width is 1 and col is 2, giving 4*2+1 = 9.
        // The cast happens before the integer division, so x -500 truncates to 0.
        return (maxTerrainWidth / heightmapSize) * col + width;
    }

    private bool IsEdge()
    {
        return false;
    }

    public void Updata()
    {
    }
}
