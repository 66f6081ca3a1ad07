/*
 * Holds the enum that chooses where a debug box's size is measured from.
 */
namespace Utils
{
    /// <summary>
    /// 数学工具；BoundOriginType 表示包围盒尺寸从哪一点量起（SysUtil.DrawDebugDimension）
    /// </summary>
    public static class MathUtil
    {
        public enum BoundOriginType
        {
            Center,
            Bottom,
            Corner,
        }
    }
}
