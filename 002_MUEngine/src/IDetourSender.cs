namespace MUEngine
{
    /// <summary>
    /// Something that asks the navmesh about its moves: which ground flags it may walk on.
    /// </summary>
    public interface IDetourSender
    {
        int GetMotionAilityFlags();
    }
}
