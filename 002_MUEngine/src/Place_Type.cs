namespace MUEngine
{
    /// <summary>
    /// Bit flags: Shallow_Water is 1 &lt;&lt; 3 = 8, so Land | Shallow_Water is 9.
    /// </summary>
    public enum Place_Type
    {
        Land = (int)1 << 0,			    // 陆地
        Water = (int)1 << 1,			// 水域
        Shallow_Water = (int)1 << 3,
    }
}
