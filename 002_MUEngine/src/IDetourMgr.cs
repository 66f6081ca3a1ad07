/*
 * Declares the navmesh queries the engine makes; DetourMgr answers them from one loaded
 * Detour.NavMesh, and the int flags arguments are bitmasks of the ground flags named above.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MUEngine
{
    /// <summary>
    /// Navmesh queries of the current scene. Flags: 1 land, 2 water, 8 shallow water.
    /// </summary>
    public interface IDetourMgr
    {
        void LoadNavMesh(byte[] data);
        void UnLoadNavMesh();
        bool IsLoaded { get; }
        int GetFlag(Vector3 pos);
        float GetHeight(IDetourSender sender, Vector3 pos);
        bool IsPositionWalkable(int flags, Vector3 pos);
        /// <summary>
        /// DetourMgr appends the path points to the list without clearing it, so the returned count
        /// includes any entries the caller left in it.
        /// </summary>
        int GetPath(Vector3 start, Vector3 end, int flags, List<Vector3> path);
        bool GetNearestPoint(Vector3 pos, int flags, out Vector3 nearest);
        bool Raycast(Vector3 start, Vector3 end, int flags, out Vector3 hitPos, out Vector3 hitNormal);
    }
}
