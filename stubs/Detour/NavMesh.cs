// Stand-in for the Recast/Detour navmesh library behind the engine's DetourMgr. Own code, the plainest form:
// the navmesh file is UTF-8 text, one walkable area a line: "x0 z0 x1 z1 height flags" (axis-aligned rectangles,
// flags 1 land, 2 water, 8 shallow water); a file with no such line is one endless land ground at height 0.
// Paths are straight lines from start to end.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Detour
{
    public struct NavPoint
    {
        public float x;
        public float y;
        public float z;

        public NavPoint(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class NavMesh
    {
        private struct Area
        {
            public float X0, Z0, X1, Z1, Height;
            public int Flags;
        }

        private readonly List<Area> mAreas = new List<Area>();
        private readonly bool mEndless;

        private NavMesh(List<Area> areas)
        {
            mAreas = areas;
            mEndless = areas.Count == 0;
        }

        public static NavMesh Load(byte[] data)
        {
            List<Area> areas = new List<Area>();
            string text = data == null ? string.Empty : Encoding.UTF8.GetString(data);
            foreach (string raw in text.Split('\n'))
            {
                string[] parts = raw.Trim().Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 6)
                {
                    continue;
                }
                float[] v = new float[5];
                int flags;
                bool ok = true;
                for (int i = 0; i < 5 && ok; i++)
                {
                    ok = float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v[i]);
                }
                if (!ok || !int.TryParse(parts[5], out flags))
                {
                    continue;
                }
                areas.Add(new Area
                {
                    X0 = Math.Min(v[0], v[2]), Z0 = Math.Min(v[1], v[3]),
                    X1 = Math.Max(v[0], v[2]), Z1 = Math.Max(v[1], v[3]),
                    Height = v[4], Flags = flags,
                });
            }
            return new NavMesh(areas);
        }

        /// <summary>Flags of the ground at (x, z); 0 off the mesh.</summary>
        public int GetFlags(float x, float z)
        {
            if (mEndless)
            {
                return 1;
            }
            int flags = 0;
            foreach (Area a in mAreas)
            {
                if (x >= a.X0 && x <= a.X1 && z >= a.Z0 && z <= a.Z1)
                {
                    flags |= a.Flags;
                }
            }
            return flags;
        }

        /// <summary>Height of the highest area under (x, z) whose flags meet filter.</summary>
        public bool TryGetHeight(float x, float z, int filter, out float height)
        {
            height = 0f;
            if (mEndless)
            {
                return (filter & 1) != 0;
            }
            bool found = false;
            foreach (Area a in mAreas)
            {
                if (x >= a.X0 && x <= a.X1 && z >= a.Z0 && z <= a.Z1 && (a.Flags & filter) != 0)
                {
                    if (!found || a.Height > height)
                    {
                        height = a.Height;
                    }
                    found = true;
                }
            }
            return found;
        }

        /// <summary>The nearest point on an area whose flags meet filter.</summary>
        public bool FindNearestPoint(NavPoint pos, int filter, out NavPoint nearest)
        {
            nearest = pos;
            float h;
            if (TryGetHeight(pos.x, pos.z, filter, out h))
            {
                nearest = new NavPoint(pos.x, h, pos.z);
                return true;
            }
            float best = float.MaxValue;
            bool found = false;
            foreach (Area a in mAreas)
            {
                if ((a.Flags & filter) == 0)
                {
                    continue;
                }
                float cx = Math.Max(a.X0, Math.Min(pos.x, a.X1));
                float cz = Math.Max(a.Z0, Math.Min(pos.z, a.Z1));
                float d = (cx - pos.x) * (cx - pos.x) + (cz - pos.z) * (cz - pos.z);
                if (d < best)
                {
                    best = d;
                    nearest = new NavPoint(cx, a.Height, cz);
                    found = true;
                }
            }
            return found;
        }

        /// <summary>Walks the straight segment start-end in small steps; false and the last walkable point when it leaves the mesh.</summary>
        public bool Raycast(NavPoint start, NavPoint end, int filter, out NavPoint hit)
        {
            hit = start;
            float dx = end.x - start.x;
            float dz = end.z - start.z;
            float len = (float)Math.Sqrt(dx * dx + dz * dz);
            int steps = Math.Max(1, (int)Math.Ceiling(len / 0.25f));
            for (int i = 0; i <= steps; i++)
            {
                float t = (float)i / steps;
                float x = start.x + dx * t;
                float z = start.z + dz * t;
                float h;
                if (!TryGetHeight(x, z, filter, out h))
                {
                    return false;
                }
                hit = new NavPoint(x, h, z);
            }
            return true;
        }

        /// <summary>A straight path from start to end when the whole segment is walkable.</summary>
        public bool FindStraightPath(NavPoint start, NavPoint end, int filter, List<NavPoint> path)
        {
            NavPoint hit;
            if (!Raycast(start, end, filter, out hit))
            {
                return false;
            }
            float hs, he;
            TryGetHeight(start.x, start.z, filter, out hs);
            TryGetHeight(end.x, end.z, filter, out he);
            path.Add(new NavPoint(start.x, hs, start.z));
            path.Add(new NavPoint(end.x, he, end.z));
            return true;
        }
    }
}
