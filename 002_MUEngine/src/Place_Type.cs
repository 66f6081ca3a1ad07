/*
 * Terrain bit flags. Shallow_Water is bit 3, value 8, so value 4 is skipped.
 */
namespace MUEngine
{
    public enum Place_Type
    {
        Land = 1 << 0,			    // 陆地
        Water = 1 << 1,			// 水域
        Shallow_Water = 1 << 3,
    }
}
