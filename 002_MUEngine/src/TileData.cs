/*
 * A field-only record for a tile map: its id, three names, and a row and a column.
 */
namespace MUEngine
{
    /// <summary>
    /// 小地图数据
    /// </summary>
    public class TileData
    {
        public int tileMapId;
        public string assetName;
        public string litMapName;
        public string aStarDataName;
        public int row;
        public int col;
    }
}
