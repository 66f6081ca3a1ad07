namespace MUEngine
{
    /// <summary>
    /// Values are explicit, so reordering members does not change their numbers.
    /// </summary>
    public enum AnimatorStateType
    {
        stand = 0,//站
        run = 1,//跑
        fly = 2,//飞
        die = 3//死
    };
}
