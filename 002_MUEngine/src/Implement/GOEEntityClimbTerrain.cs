/*
 * Lets an entity attach to and move across climbable surfaces. Each Update casts a ray along the
 * entity's facing from a point mSlopeDis behind it. While that ray hits an object named
 * CLIMBOBJ_NAME, the entity snaps to the hit point and faces into the surface. StartCheckClimb
 * stores the tuning values and callbacks and enables the component; StopCheckClimb ends any climb,
 * clears the callbacks and disables it. ClimbTerrainDir turns a stick angle into a velocity in
 * mMoveDir, which MoveDir applies only while climbing, and ClimbTerrainPause halts that motion by
 * restoring the 999 sentinel.
 */
using System;
using UnityEngine;
using MUCore;
using MUEngine.Implement;

namespace MUEngine.Implement
{
    internal class GOEEntityClimbTerrain : MUEntityComponent
    {
        /// <summary>
        /// Only colliders whose GameObject has exactly this name count as climbable; a hit on any
        /// other object ends the climb.
        /// </summary>
        private static string CLIMBOBJ_NAME = "ClimbCube";

        /// <summary>
        /// Distance behind the entity where the detection ray starts, so a surface the entity is
        /// already pressed against still lies ahead of the ray origin.
        /// </summary>
        private float mSlopeDis = 2.0f;
        /// <summary>
        /// Length of the detection ray and of the side probes in CheckMoveDir.
        /// </summary>
        private float mMaxDis = 3.0f;

        private float mSpeed = 5.0f;
        private float mDropHeight = 2.0f;

        private System.Action<Vector3> mStartClimb;
        private System.Action<Vector3> mStopClimb;
        private System.Action<Vector3> mChangeClimbDir;
        /// <summary>
        /// Horizontal speed from ClimbTerrainDir; CheckMoveDir re-signs it and moves it between the
        /// x and z axes as the facing changes.
        /// </summary>
        private float mTempDirSpeed;

        private bool mIsClimbIng = false;

        /// <summary>
        /// Last stick angle applied, as a whole number. 999 means no direction: it blocks movement
        /// in MoveDir and makes the next ClimbTerrainDir call recompute.
        /// </summary>
        private float mDegree = 999;
        private Vector3 mMoveDir = Vector3.zero;

        public void StartCheckClimb(float speed, float slopeDis, float maxDis, float dropHeight, System.Action<Vector3> startClimb, System.Action<Vector3> stopClimb, System.Action<Vector3> changeClimbDir)
        {
            mSpeed = speed;
            mSlopeDis = slopeDis;
            mMaxDis = maxDis;
            mDropHeight = dropHeight;
            mStartClimb = startClimb;
            mStopClimb = stopClimb;
            mChangeClimbDir = changeClimbDir;
            Enable = true;
        }

        public void StopCheckClimb()
        {
            StopClimb();
            mSpeed = 0;
            mSlopeDis = 2.0f;
            mMaxDis = 3.0f;

            mStartClimb = null;
            mStopClimb = null;
            mChangeClimbDir = null;
            Enable = false;
        }

        /// <summary>
        /// Detection runs before movement so the entity is snapped to the surface, or released,
        /// before this frame's step is applied.
        /// </summary>
        public override void Update()
        {
            base.Update();
            CheckClimbTerrain();
            MoveDir();
        }

        private void CheckClimbTerrain()
        {
            var entityPos = this.Entity.Position;
            var dir = this.Entity.Orientation;
            // Example: at (0,0,0) facing (0,0,1) with mSlopeDis 2 and mMaxDis 3, the ray covers z
            // = -2 to z = 1.
            var searchPos = entityPos - dir * mSlopeDis;
            var ray2 = new Ray(searchPos, dir);
            RaycastHit hitInfo2;
            bool hit2 = Physics.Raycast(ray2, out hitInfo2, mMaxDis);
            if(hit2)
            {
                if(hitInfo2.collider.gameObject.name == CLIMBOBJ_NAME)
                {
                    if(!mIsClimbIng)
                    {
                        mIsClimbIng = true;
                        if(mStartClimb != null)
                        {
                            mStartClimb(this.Entity.Position);
                        }
                    }

                    // Facing is set opposite the surface normal so the next frame's ray points
                    // straight into the wall, and the position is pinned to the hit point.
                    this.Entity.Orientation = hitInfo2.normal * -1;
                    this.Entity.Position = hitInfo2.point;
                }
                else
                {
                    StopClimb();
                }
            }
            else
            {
                StopClimb();
            }
        }

        public void ClimbTerrainDir(float degree, float shift = 0)
        {
            // Truncating to int means changes smaller than one degree fail the equality check and
            // are ignored.
            int nDegree = (int)degree;
            if(nDegree == mDegree)
            {
                return;
            }

            mDegree = nDegree;

            // Example: degree 90 gives nDegree 0, so x = mSpeed and y = 0 (pure sideways); degree
            // 0 gives nDegree 90, so x is about 0 and y = mSpeed (straight up).
            nDegree = 90 - nDegree;

            mTempDirSpeed = Mathf.Cos(nDegree * Mathf.Deg2Rad) * mSpeed;
            mMoveDir.x = mTempDirSpeed;
            mMoveDir.y = Mathf.Sin(nDegree * Mathf.Deg2Rad) * mSpeed;
        }

        public void ClimbTerrainPause()
        {
            mDegree = 999;
        }

        /// <summary>
        /// The sign of the facing picks the direction along the current horizontal axis. When a ray
        /// from just behind the next position finds nothing along that axis, the speed moves to the
        /// other axis.
        /// </summary>
        private void CheckMoveDir()
        {
            if(mMoveDir.x != 0)
            {
                if (this.Entity.Orientation.z <= 0)
                {
                    mMoveDir.x = -mTempDirSpeed;
                }
                else
                {
                    mMoveDir.x = mTempDirSpeed;
                }
                // Predicted next-frame position; the probe ray starts 2 units back from it,
                // against the facing.
                var oriPos = this.Entity.Position + mMoveDir * Time.smoothDeltaTime;
                if (mMoveDir.x != 0)
                {
                    var oriPos2 = oriPos - this.Entity.Orientation * 2;
                    var ray2 = new Ray(oriPos2, new Vector3(0, 0, this.Entity.Orientation.z));
                    var hasBlock = Physics.Raycast(ray2, mMaxDis);
                    if (!hasBlock)
                    {
                        mMoveDir.x = 0;
                        mMoveDir.z = mTempDirSpeed;
                    }
                }
            }
            if (mMoveDir.z != 0)
            {
                if (this.Entity.Orientation.x <= 0)
                {
                    mMoveDir.z = mTempDirSpeed;
                }
                else
                {
                    mMoveDir.z = -mTempDirSpeed;
                }
                var oriPos = this.Entity.Position + mMoveDir * Time.smoothDeltaTime;
                // The probe in this branch only runs while z is nonzero.
                if (mMoveDir.z != 0)
                {
                    var oriPos2 = oriPos - this.Entity.Orientation * 2;
                    var ray2 = new Ray(oriPos2, new Vector3(this.Entity.Orientation.x, 0, 0));
                    var hasBlock = Physics.Raycast(ray2, mMaxDis);
                    if (!hasBlock)
                    {
                        mMoveDir.z = 0;
                        mMoveDir.x = mTempDirSpeed;
                    }
                }
            }
        }

        private void MoveDir()
        {
            // Movement needs both an active climb and a direction set since the last pause.
            if(mIsClimbIng && mDegree != 999)
            {
                CheckMoveDir();
                var oriPos = this.Entity.Position + mMoveDir * Time.smoothDeltaTime;
                this.Entity.Position = oriPos;

                // Reaching within mDropHeight of the scene ground height while not moving upward
                // ends the climb. The entity then drops off near the floor instead of sinking into it.
                var height = this.Entity.Scene.GetHeight(this.Entity.Position);
                if(mMoveDir.y <= 0 && this.Entity.Position.y <= height + mDropHeight)
                {
                    StopClimb();
                }
            }
        }

        /// <summary>
        /// The flag is cleared before the callback, so the stop callback fires once even though
        /// both CheckClimbTerrain and MoveDir can reach here in one frame.
        /// </summary>
        private void StopClimb()
        {
            if(mIsClimbIng)
            {
                mIsClimbIng = false;
                if(mStopClimb != null)
                {
                    mStopClimb(this.Entity.Position);
                }
            }
        }
    }
}
