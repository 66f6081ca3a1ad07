using System.Collections.Generic;

namespace MUEngine.Implement
{
    /// <summary>
    /// The tile maps of a randomly tiled scene (TileData from the game); a scene with tiles
    /// holds back OnDynamicLoadedOk until its tiles are in.
    /// </summary>
    internal class MUSceneRandomTile : MUSceneComponent
    {
        private readonly List<TileData> mTiles = new List<TileData>();

        public int GetTileCount()
        {
            return mTiles.Count;
        }

        public void AddTileData(TileData tile)
        {
            if (tile != null)
            {
                mTiles.Add(tile);
            }
        }

        public void ClearTileData()
        {
            mTiles.Clear();
        }

        internal override void OnLeave()
        {
            mTiles.Clear();
        }
    }
}
