/*
 * Bit flags for height sources, so both combined give 3.
 */
namespace MUEngine
{
    public enum Check_Height_Type
    {
        WALKSURFACE = 1 << 0, 				//行处表面
        HEIGHTMAP = 1 << 1, 				//高度图
    }
}
