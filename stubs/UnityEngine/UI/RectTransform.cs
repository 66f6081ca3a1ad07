// Stand-in for Unity's UnityEngine.RectTransform (host engine API): plain state, events fire, nothing is drawn. Own code.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// A Transform with a rectangle. The stored values are the anchors, the pivot and sizeDelta;
    /// the anchored position is read from (and written to) localPosition, so moving the transform
    /// moves the rect. When a rect changes size, its children keep their anchored positions.
    /// </summary>
    public class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        public delegate void ReapplyDrivenProperties(RectTransform driven);

        private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        private Vector2 m_SizeDelta = new Vector2(100f, 100f);
        private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        // anchoredPosition is kept here and localPosition follows it; m_SyncedLocal is the
        // localPosition at the last sync, to tell whether it was set from outside (see Sync).
        private Vector2 m_AnchoredPosition;
        private Vector3 m_SyncedLocal;

        public Rect rect
        {
            get
            {
                Vector2 size = m_SizeDelta;
                RectTransform p = m_Parent as RectTransform;
                if (p != null)
                {
                    Rect pr = p.rect;
                    size.x += pr.width * (m_AnchorMax.x - m_AnchorMin.x);
                    size.y += pr.height * (m_AnchorMax.y - m_AnchorMin.y);
                }
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set
            {
                if (m_AnchorMin != value)
                {
                    SetAll(value, m_AnchorMax, m_SizeDelta, m_Pivot, anchoredPosition);
                }
            }
        }

        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set
            {
                if (m_AnchorMax != value)
                {
                    SetAll(m_AnchorMin, value, m_SizeDelta, m_Pivot, anchoredPosition);
                }
            }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set
            {
                if (m_SizeDelta != value)
                {
                    SetAll(m_AnchorMin, m_AnchorMax, value, m_Pivot, anchoredPosition);
                }
            }
        }

        public Vector2 pivot
        {
            get { return m_Pivot; }
            set
            {
                if (m_Pivot != value)
                {
                    SetAll(m_AnchorMin, m_AnchorMax, m_SizeDelta, value, anchoredPosition);
                }
            }
        }

        public Vector2 anchoredPosition
        {
            get
            {
                Sync();
                return m_AnchoredPosition;
            }
            set
            {
                Sync();
                m_AnchoredPosition = value;
                Vector2 r = AnchorReference();
                Vector3 lp = localPosition;
                Vector3 next = new Vector3(value.x + r.x, value.y + r.y, lp.z);
                if (next != lp)
                {
                    localPosition = next;
                }
                m_SyncedLocal = localPosition;
            }
        }

        public Vector3 anchoredPosition3D
        {
            get
            {
                Vector2 ap = anchoredPosition;
                return new Vector3(ap.x, ap.y, localPosition.z);
            }
            set
            {
                Sync();
                m_AnchoredPosition = new Vector2(value.x, value.y);
                Vector2 r = AnchorReference();
                localPosition = new Vector3(value.x + r.x, value.y + r.y, value.z);
                m_SyncedLocal = localPosition;
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            Vector2 parentSize = ParentSize();
            Vector2 sd = m_SizeDelta;
            sd[i] = size - parentSize[i] * (m_AnchorMax[i] - m_AnchorMin[i]);
            sizeDelta = sd;
        }

        internal void GetLocalCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4)
            {
                Debug.LogError("GetLocalCorners needs an array with room for the 4 corners.");
                return;
            }
            Rect r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4)
            {
                Debug.LogError("GetWorldCorners needs an array with room for the 4 corners.");
                return;
            }
            SyncChain();
            GetLocalCorners(fourCornersArray);
            Matrix4x4 m = localToWorldMatrix;
            for (int i = 0; i < 4; i++)
            {
                fourCornersArray[i] = m.MultiplyPoint3x4(fourCornersArray[i]);
            }
        }

        /// <summary>
        /// Brings anchoredPosition and localPosition in line after changes made through the
        /// Transform API: if localPosition was set (or the object was reparented keeping its world
        /// position) the anchored position is read from it; if only the parent or the parent's
        /// rect changed (reparented keeping local values), the anchored position is kept and
        /// localPosition moves, as in Unity.
        /// </summary>
        internal void Sync()
        {
            Vector3 lp = localPosition;
            Vector2 r = AnchorReference();
            if (lp != m_SyncedLocal)
            {
                m_AnchoredPosition = new Vector2(lp.x - r.x, lp.y - r.y);
            }
            else
            {
                Vector3 next = new Vector3(m_AnchoredPosition.x + r.x, m_AnchoredPosition.y + r.y, lp.z);
                if (next != lp)
                {
                    localPosition = next;
                }
            }
            m_SyncedLocal = localPosition;
        }

        /// <summary>Syncs this rect and every rect above it, the top first, so world positions are current.</summary>
        internal void SyncChain()
        {
            RectTransform p = m_Parent as RectTransform;
            if (p != null)
            {
                p.SyncChain();
            }
            Sync();
        }

        private Vector2 ParentSize()
        {
            RectTransform p = m_Parent as RectTransform;
            return p == null ? Vector2.zero : p.rect.size;
        }

        /// <summary>The point in the parent's local space that anchoredPosition is measured from.</summary>
        private Vector2 AnchorReference()
        {
            RectTransform p = m_Parent as RectTransform;
            if (p == null)
            {
                return Vector2.zero;
            }
            Rect pr = p.rect;
            float ax = m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x;
            float ay = m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y;
            return new Vector2(pr.xMin + pr.width * ax, pr.yMin + pr.height * ay);
        }

        /// <summary>
        /// Sets every stored value at once. The children's anchored positions are read before the
        /// change and written back after it, so they follow the new rect as in Unity.
        /// </summary>
        internal void SetAll(Vector2 amin, Vector2 amax, Vector2 size, Vector2 piv, Vector2 anchoredPos)
        {
            if (amin == m_AnchorMin && amax == m_AnchorMax && size == m_SizeDelta && piv == m_Pivot)
            {
                anchoredPosition = anchoredPos;
                return;
            }
            Vector2 oldSize = rect.size;
            List<RectTransform> nodes = new List<RectTransform>();
            CollectDescendants(this, nodes);
            m_AnchorMin = amin;
            m_AnchorMax = amax;
            m_SizeDelta = size;
            m_Pivot = piv;
            anchoredPosition = anchoredPos;
            for (int i = 0; i < nodes.Count; i++)
            {
                nodes[i].Sync();
            }
            if (rect.size != oldSize)
            {
                NotifyDimensionsChanged(this);
            }
        }

        /// <summary>Re-applies the children after something outside changed this rect's size.</summary>
        internal void ApplyChildren(Action change)
        {
            Vector2 oldSize = rect.size;
            List<RectTransform> nodes = new List<RectTransform>();
            CollectDescendants(this, nodes);
            change();
            for (int i = 0; i < nodes.Count; i++)
            {
                nodes[i].Sync();
            }
            if (rect.size != oldSize)
            {
                NotifyDimensionsChanged(this);
            }
        }

        /// <summary>Syncs the descendant rects (parents first) and lists them, to be synced again after a change.</summary>
        private static void CollectDescendants(Transform t, List<RectTransform> nodes)
        {
            foreach (Transform c in t.m_Children)
            {
                RectTransform rc = c as RectTransform;
                if (rc == null)
                {
                    continue;
                }
                rc.Sync();
                nodes.Add(rc);
                CollectDescendants(rc, nodes);
            }
        }

        private static void NotifyDimensionsChanged(RectTransform rt)
        {
            if (rt.gameObject == null)
            {
                return;
            }
            foreach (Component c in rt.gameObject.m_Components.ToArray())
            {
                UIBehaviour ui = c as UIBehaviour;
                if (ui != null && !ui.m_Destroyed && ui.m_Awoken && ui.isActiveAndEnabled)
                {
                    ui.InternalDimensionsChanged();
                }
            }
            foreach (Transform c in rt.m_Children.ToArray())
            {
                RectTransform rc = c as RectTransform;
                if (rc != null && (rc.m_AnchorMin != rc.m_AnchorMax))
                {
                    NotifyDimensionsChanged(rc);
                }
            }
        }
    }

    /// <summary>Padding on the four sides of a rectangle.</summary>
    [Serializable]
    public class RectOffset
    {
        public RectOffset()
        {
        }

        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }

        public int left { get; set; }

        public int right { get; set; }

        public int top { get; set; }

        public int bottom { get; set; }

        public int horizontal
        {
            get { return left + right; }
        }

        public int vertical
        {
            get { return top + bottom; }
        }
    }

    /// <summary>
    /// Screen/rect maths. With no camera (a screen-space overlay canvas) world space is screen
    /// pixels; with a camera the screen point becomes a ray from the camera onto the rect's plane.
    /// </summary>
    public static class RectTransformUtility
    {
        internal static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector2.zero;
            if (rect == null)
            {
                return false;
            }
            rect.SyncChain();
            Vector3 origin;
            Vector3 direction;
            ScreenPointToRay(cam, screenPoint, out origin, out direction);
            Vector3 normal = rect.rotation * Vector3.back;
            Vector3 planePoint = rect.position;
            float denom = Vector3.Dot(direction, normal);
            if (Mathf.Abs(denom) < 1e-6f)
            {
                return false;
            }
            float t = Vector3.Dot(planePoint - origin, normal) / denom;
            if (cam != null && t < 0f)
            {
                return false;
            }
            worldPoint = origin + direction * t;
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 world;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out world))
            {
                return false;
            }
            Vector3 local = rect.InverseTransformPoint(world);
            localPoint = new Vector2(local.x, local.y);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 local;
            if (!ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local))
            {
                return false;
            }
            return rect.rect.Contains(local);
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null)
            {
                return new Vector2(worldPoint.x, worldPoint.y);
            }
            Vector3 sp = cam.WorldToScreenPoint(worldPoint);
            return new Vector2(sp.x, sp.y);
        }

        private static void ScreenPointToRay(Camera cam, Vector2 screenPos, out Vector3 origin, out Vector3 direction)
        {
            if (cam != null)
            {
                Ray r = cam.ScreenPointToRay(new Vector3(screenPos.x, screenPos.y, 0f));
                origin = r.origin;
                direction = r.direction;
                return;
            }
            origin = new Vector3(screenPos.x, screenPos.y, -100f);
            direction = Vector3.forward;
        }
    }
}
