namespace MUEngine
{
    /// <summary>
    /// Implicit values run Stand = 0 to Attack2 = 5; the two attacks differ only by value, 4 and 5.
    /// </summary>
    public enum AnimationType
    {
        Stand,//站
        Run,//跑
        Birth,//诞生
        Hit,//被攻击
        Attack1,//攻击
        Attack2,//攻击
    };
}
