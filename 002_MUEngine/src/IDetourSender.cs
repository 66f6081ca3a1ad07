using UnityEngine;

namespace MUEngine
{
    /// <summary>
    /// Something that asks the navmesh about its moves: its id, its position and which ground
    /// flags it may walk on.
    /// </summary>
    public interface IDetourSender
    {
        int GetID();
        int GetMotionAilityFlags();
        Vector3 Position { get; }
    }
}
