/*
 * Answers IDetourMgr from one Detour.NavMesh, converting Vector3 to NavPoint and back; flag and
 * height lookups use only x and z. Each query checks for a loaded mesh first and returns a fixed
 * fallback when there is none.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// The scene's navmesh (Detour stand-in): flags, heights, walkability, nearest points and
    /// straight paths. Without a loaded navmesh there is no ground.
    /// </summary>
    internal class DetourMgr : IDetourMgr
    {
        private Detour.NavMesh mNavMesh;

        public bool IsLoaded
        {
            get { return mNavMesh != null; }
        }

        public void LoadNavMesh(byte[] data)
        {
            // Loading again replaces the mesh held before.
            mNavMesh = Detour.NavMesh.Load(data);
        }

        public void UnLoadNavMesh()
        {
            mNavMesh = null;
        }

        public int GetFlag(Vector3 pos)
        {
            if (mNavMesh == null)
            {
                return 0;
            }
            return mNavMesh.GetFlags(pos.x, pos.z);
        }

        public float GetHeight(IDetourSender sender, Vector3 pos)
        {
            if (mNavMesh == null)
            {
                // This returns 0 both when no mesh is loaded and when TryGetHeight fails, so a
                // caller cannot tell either case from ground at height 0.
                return 0f;
            }
            float height;
            // SenderFlags gives a null sender all of the lower sixteen flag bits.
            if (mNavMesh.TryGetHeight(pos.x, pos.z, SenderFlags(sender), out height))
            {
                return height;
            }
            return 0f;
        }

        public bool IsPositionWalkable(int flags, Vector3 pos)
        {
            // A position is walkable when any bit is shared: flags 9 (land and shallow water)
            // tested against a water cell's 2 gives 0, so it is not walkable.
            return mNavMesh != null && (mNavMesh.GetFlags(pos.x, pos.z) & flags) != 0;
        }

        public int GetPath(Vector3 start, Vector3 end, int flags, List<Vector3> path)
        {
            if (mNavMesh == null)
            {
                // When there is no mesh or no path, path is left untouched and 0 is returned.
                return 0;
            }
            List<Detour.NavPoint> points = new List<Detour.NavPoint>();
            if (!mNavMesh.FindStraightPath(ToNav(start), ToNav(end), flags, points))
            {
                return 0;
            }
            for (int i = 0; i < points.Count; i++)
            {
                path.Add(ToVector(points[i]));
            }
            return path.Count;
        }

        public bool GetNearestPoint(Vector3 pos, int flags, out Vector3 nearest)
        {
            // nearest is set to pos first, so it still has a value when false is returned.
            nearest = pos;
            if (mNavMesh == null)
            {
                return false;
            }
            Detour.NavPoint p;
            bool found = mNavMesh.FindNearestPoint(ToNav(pos), flags, out p);
            if (found)
            {
                nearest = ToVector(p);
            }
            return found;
        }

        public bool Raycast(Vector3 start, Vector3 end, int flags, out Vector3 hitPos, out Vector3 hitNormal)
        {
            hitPos = start;
            hitNormal = Vector3.zero;
            if (mNavMesh == null)
            {
                // With no mesh, the ray counts as a hit at start with a zero normal.
                return true;
            }
            Detour.NavPoint hit;
            bool clear = mNavMesh.Raycast(ToNav(start), ToNav(end), flags, out hit);
            // hitPos is taken from hit whether or not the ray was clear.
            hitPos = ToVector(hit);
            if (!clear)
            {
                // the wall faces back along the ray
                Vector3 dir = end - start;
                // Dropping y keeps the normal flat: start (0,0,0) to end (3,5,4) gives dir (3,0,4)
                // and hitNormal (-0.6,0,-0.8).
                dir.y = 0f;
                hitNormal = -dir.normalized;
            }
            // true when something was hit
            return !clear;
        }

        internal static int SenderFlags(IDetourSender sender)
        {
            return sender != null ? sender.GetMotionAilityFlags() : 0xFFFF;
        }

        private static Detour.NavPoint ToNav(Vector3 v)
        {
            return new Detour.NavPoint(v.x, v.y, v.z);
        }

        private static Vector3 ToVector(Detour.NavPoint p)
        {
            return new Vector3(p.x, p.y, p.z);
        }
    }
}
