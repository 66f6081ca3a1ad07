/*
 * Holds the entity's bounding box in two forms, relative to the entity's position. mOriBounds is
 * unscaled, and mBounds has its center y and its size multiplied by Entity.Scale.x. The
 * scene-space box adds the entity's position, and the ray, intersection and containment queries
 * pass it to MathUtil. ShowBoundLineRenderer draws that box with a LineRenderer for debugging.
 */
using UnityEngine;
using MUCore;
using System.Collections.Generic;

namespace MUEngine.Implement
{
    /// <summary>
    /// Entity的包围盒组件，提供与包围盒相关的功能，例如碰撞检测，射线检测
    /// </summary>
    internal class MUEntityBoundComponent : MUEntityComponent
    {
        /// <summary>
        /// When false, the Bound getter measures the GameObject once and then sets this to true.
        /// </summary>
        bool mCustomBound = true;
        Bounds mBounds = new Bounds(Vector3.zero, Vector3.zero);
        Bounds mOriBounds = new Bounds(Vector3.zero, Vector3.zero);
        public Bounds Bound
        {
            get
            {
                if (mCustomBound == false && this.Entity.GameObject != null)
                {
                    // The measured box already includes the scale, so it is kept as mBounds.
                    // mOriBounds gets it divided by Scale.x: scale 2, size (2,4,2) and center y 2
                    // give size (1,2,1) and center y 1. The center x and z are copied unchanged.
                    mBounds = GameObjectUtil.GetGameObjectBounds(this.Entity.GameObject);
                    Bounds newBounds = new Bounds();
                    Vector3 center = mBounds.center;
                    center.y = center.y / this.Entity.Scale.x;
                    newBounds.center = center;
                    newBounds.size = mBounds.size / this.Entity.Scale.x;
                    mCustomBound = true;
                    mOriBounds = newBounds;
                }
                return mBounds;
            }
            set
            {
                // The value is taken as unscaled. Example: size (1,1,1), center (0,0.5,0) and
                // scale 3 give mBounds size (3,3,3) and center y 1.5.
                mBounds = value;
                mOriBounds = value;
                mCustomBound = true;
                Bounds newBounds = mBounds;
                Vector3 center = newBounds.center;
                center.y = center.y * this.Entity.Scale.x;
                newBounds.center = center;
                newBounds.size = mBounds.size * this.Entity.Scale.x;
                mBounds = newBounds;

            }
        }

        public Bounds BoundInScene 
        {
            get 
            {
                // The box is moved by the entity position only; it stays axis-aligned and the
                // entity's rotation is not applied.
                Bounds ret = new Bounds(this.Entity.Position + Bound.center, Bound.size);
                return ret;
            }
        }

        public bool Raycast(Ray rayInScene)
        {
            return MathUtil.RaycastBound(rayInScene, this.BoundInScene);
        }

        public bool Raycast(Ray rayInScene, out float distance)
        {
            // distance is whatever MathUtil reports for the hit along the ray.
            return MathUtil.RaycastBound(rayInScene, this.BoundInScene, out distance);
        }

        public bool Intersect(Bounds boundInScene)
        {
            return MathUtil.BoundIntersect(this.BoundInScene, boundInScene);
        }

        public bool Contains(Vector3 posInScene)
        {
            return MathUtil.BoundContainsPoint(this.BoundInScene, posInScene);
        }

        public bool Contains(Bounds boundInScene)
        {
            return MathUtil.Bound0ContainsBound1(this.BoundInScene, boundInScene);
        }

        /// <summary>
        /// 返回true代表 boundInScene包含自己的bound.
        /// </summary>
        /// <param name="boundInScene"></param>
        /// <returns></returns>
        public bool InBound(Bounds boundInScene)
        {
            // The reverse of Contains(Bounds): the argument is the outer box.
            return MathUtil.Bound0ContainsBound1(boundInScene, this.BoundInScene);
        }

       /// <summary>
        /// 显示包围盒线
       /// </summary>
       /// <param name="showLine">是否显示</param>
        public virtual void ShowBoundLineRenderer(bool showLine)
        {
            // Does nothing until the entity's resources have finished loading and a GameObject
            // exists. Hiding only disables the renderer and keeps it.
            if (Entity.ResStatus != ResStatus.Finished)
            {
                return;
            }
            if (this.Entity.GameObject == null)
            {
                return;
            }

            LineRenderer renderer = this.Entity.GameObject.GetComponent<LineRenderer>();
            if (!showLine)
            {
                if (renderer != null)
                {
                    renderer.enabled = false;
                }
                return;
            }
            Color color1 = Color.yellow;
            Color color2 = Color.red;
            float width = 0.13f;
            float width2 = 0.13f;
            if (renderer == null)
            {
                // Created once per GameObject with an additive particle material, a red-to-yellow
                // gradient and width 0.13; later calls reuse it.
                renderer = this.Entity.GameObject.AddComponent<LineRenderer>();
                renderer.material = new Material(Shader.Find("Particles/Additive"));
                renderer.SetColors(color2, color1);
                renderer.SetWidth(width, width2);
            }
            renderer.enabled = true; // show it
            List<Vector3> points = new List<Vector3>();
            Vector3 center = this.Entity.Position + this.Bound.center;
            Vector3 size = this.Bound.size / 2.0f;

            float x = this.Bound.size.x;
            float y = this.Bound.size.y;
            float z = this.Bound.size.z;

            // center - size is the minimum corner and center + size the maximum; each other corner
            // is the minimum plus one full edge or the maximum minus one.
            Vector3 xsy = center - size;
            Vector3 xxy = center - size + x * Vector3.right;
            Vector3 xsxz = center - size + y * Vector3.up;
            Vector3 xssz = center - size + z * Vector3.forward;
            Vector3 mxsy = center + size;
            Vector3 mxsz = center + size - x * Vector3.right;
            Vector3 mssy = center + size - y * Vector3.up;
            Vector3 msxy = center + size - z * Vector3.forward;
            // The 16 points make one continuous line: the bottom face, up to the top face and
            // around it, then back down. Its 15 segments cover all 12 box edges plus three face
            // diagonals that join them.
            points.Add(xsy);
            points.Add(xxy);
            points.Add(mssy);
            points.Add(xssz);


            points.Add(xsy);
            points.Add(xsxz);
            points.Add(msxy);
            points.Add(mxsy);

            points.Add(mxsz);
            points.Add(xsxz);
            points.Add(xxy);
            points.Add(msxy);

            points.Add(mssy);
            points.Add(mxsy);
            points.Add(xssz);
            points.Add(mxsz);
            renderer.SetVertexCount(points.Count);
            for (int i = 0; i < points.Count; i++)
            {
                renderer.SetPosition(i, points[i]);
            }
        }

        public void OnScaleChg()
        {
            // Rebuilds the scaled box from mOriBounds with the current Scale.x for every axis.
            // Call it after the scale changes.
            Bounds newBounds = mOriBounds;
            Vector3 center = newBounds.center;
            center.y = center.y * this.Entity.Scale.x;
            newBounds.center = center;
            newBounds.size = mOriBounds.size * this.Entity.Scale.x;
            mBounds = newBounds;
        }
    }
}
