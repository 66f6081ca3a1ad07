// Stand-in for Unity's UnityEngine.Physics (host engine API): nothing is simulated; rays are tested against the bounds of
// the enabled colliders on active objects (the layers a mask names). Own code.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction
    {
        UseGlobal = 0,
        Collide = 2
    }

    /// <summary>
    /// The scene has no physics world: rays hit the world bounds of the enabled colliders on active
    /// objects in the mask's layers, nearest first; Linecast, the sphere casts and the Overlap queries
    /// find nothing. Settings and ignore lists are stored and read back.
    /// </summary>
    public static class Physics
    {
        internal const int DefaultRaycastLayers = -5;

        internal static bool queriesHitTriggers { get; set; } = true;

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hitInfo;
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hitInfo;
            return Raycast(ray, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask, queryTriggerInteraction);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            bool triggers = queryTriggerInteraction == QueryTriggerInteraction.Collide || (queryTriggerInteraction == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                float distance;
                if (!c.enabled || (c.isTrigger && !triggers) || (layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                Bounds b = c.bounds;
                if (!b.IntersectRay(ray, out distance) || distance < 0f || distance > maxDistance)
                {
                    continue;
                }
                RaycastHit hit = new RaycastHit();
                hit.point = ray.GetPoint(distance);
                hit.distance = distance;
                hit.collider = c;
                hit.normal = FaceNormal(b, hit.point);
                hits.Add(hit);
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits.ToArray();
        }

        /// <summary>The outward normal of the box face the point lies on.</summary>
        private static Vector3 FaceNormal(Bounds b, Vector3 point)
        {
            Vector3 d = point - b.center;
            Vector3 e = b.extents;
            float x = e.x > 0f ? Mathf.Abs(d.x) / e.x : 0f;
            float y = e.y > 0f ? Mathf.Abs(d.y) / e.y : 0f;
            float z = e.z > 0f ? Mathf.Abs(d.z) / e.z : 0f;
            if (y >= x && y >= z)
            {
                return new Vector3(0f, Mathf.Sign(d.y), 0f);
            }
            return x >= z ? new Vector3(Mathf.Sign(d.x), 0f, 0f) : new Vector3(0f, 0f, Mathf.Sign(d.z));
        }
    }
}
