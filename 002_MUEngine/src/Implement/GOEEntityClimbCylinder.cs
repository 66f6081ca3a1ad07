/*
 * Moves an entity over the surface of a vertical cylinder. StartClimbCylinder stores the cylinder,
 * speed and callbacks, puts the entity at the cylinder's base height, and finds its starting angle
 * around the axis. ClimbDir or ClimbCylinderMove then split the speed into a vertical speed and an
 * angular speed. On each frame, Update advances the angle and height, places the entity on the
 * circle of mRadius around the center, and turns it to face the axis. Going above the top calls
 * mClimbTop and holds the height, while dropping below the base on the way down calls mClimbOver
 * and stops the climb. ClimbTopMoveDir is separate: it turns the actor toward a camera-relative
 * heading snapped to 20-degree steps.
 */
using System;
using MUEngine.Engine;
using UnityEngine;

namespace MUEngine.Implement
{
    internal class GOEEntityClimbCylinder : MUEntityComponent
    {
        /// <summary>
        /// Must run before any other climb call: it clears both speeds, records the geometry and
        /// callbacks, and enables the component.
        /// </summary>
        public void StartClimbCylinder(Vector3 center, float radius, float height, float speed, Action<Vector3, float> changeDir, Action<Vector3> climbOver, Action<Vector3> climbTop)
        {
            mCenter = center;
            mRadius = radius;
            mHeight = height;
            mSpeed = speed;
            mChangeDir = changeDir;
            mClimbOver = climbOver;
            mClimbTop = climbTop;
            mSpeedY = 0.0f;
            mXWSpeed = 0.0f;
            Entity.Position = new Vector3(Entity.Position.x, mCenter.y, Entity.Position.z);
            Vector3 dir = Entity.Position - mCenter;
            dir.Normalize();
            dir.y = 0;
            // Acos gives 0..pi from +X; the angle is negated when z is negative, so it matches
            // Update's Cos/Sin placement. Example: dir (0,0,-1) gives acos(0) = pi/2, negated to
            // -pi/2, and Update then puts the entity at center.z - radius.
            float dot = Vector3.Dot(Vector3.right, dir);

            mRotation = Mathf.Acos(dot);
            if (dir.x >= 0 && dir.z >= 0)
                mRotation = mRotation;
            else if (dir.x <= 0 && dir.z >= 0)
                mRotation = mRotation;
            else if (dir.x <= 0 && dir.z <= 0)
                mRotation = -mRotation;
            else if (dir.x >= 0 && dir.z <= 0)
                mRotation = -mRotation;
            // Passes zero velocity and 999, the same degree value that makes Update skip movement.
            if (mChangeDir != null)
                mChangeDir(new Vector3(0, 0), 999);
            this.Enable = true;
        }

        /// <summary>
        /// Returns to the idle state with mDegree 999 and disables the component, but keeps the
        /// stored geometry and callbacks.
        /// </summary>
        public void StopClimbCylinder()
        {
            mSpeedY = 0.0f;
            mXWSpeed = 0.0f;
            mRotation = 0f;
            mDegree = 999;
            mIsClimbIng = false;
            this.Enable = false;
        }

        public void PauseClimbCylinder()
        {
            // Setting 999 freezes Update but keeps both speeds; a later ClimbDir with a different
            // whole degree recomputes them and resumes.
            mDegree = 999;
            if (this.Entity.Transform != null)
            {
                this.Entity.Transform.LookAt(new Vector3(mCenter.x, Entity.Position.y, mCenter.z));

            }
        }

        public void ClimbDir(float degree, float shift = 0.0f)
        {
            // The degree is truncated, so repeated calls with the same whole degree return at once
            // without recomputing speeds or calling mChangeDir.
            int newDegree = (int)degree;
            if (newDegree == mDegree)
                return; // not changed.
            mDegree = newDegree;
            // Turns the input into an angle from the horizontal. Degree 0 becomes 90, giving xx 0
            // and mSpeedY = speed (straight up). Degree 90 becomes 0, giving all horizontal speed.
            // Degree 180 becomes -90, giving straight down.
            newDegree = -(newDegree - 90);
            float xx = Mathf.Cos(newDegree * Mathf.PI / 180.0f) * mSpeed;
            mSpeedY = Mathf.Sin(newDegree * Mathf.PI / 180.0f) * mSpeed;
            //轨迹长度是r_x = R + H c * cos(degree) && R_y = R + Hc*sin(degree) && R^2+ H^2 = (r_x-R)^2 + (ry-R)^2
            mXWSpeed = xx / mRadius; // 线速度 / R = 角速度
            mIsClimbIng = true;
            // Moves the entity by one step at once, then reports the horizontal and vertical
            // speeds with the unrounded degree.
            Update();
            if (mChangeDir != null)
            {
                mChangeDir(new Vector3(xx, mSpeedY), degree);
            }
        }

        /// <summary>
        /// Takes a world direction instead of a degree. Setting mDegree to 0 lets Update move the
        /// entity, but unlike ClimbDir this neither steps nor calls mChangeDir.
        /// </summary>
        public void ClimbCylinderMove(Vector3 dir, float speed)
        {
            mSpeed = speed;
            mDegree = 0;
            this.Entity.Transform.LookAt(mCenter);

            Vector3 dir0 = this.Entity.Orientation;
            dir0.Normalize();
            dir0.y = 0;
            // After LookAt the entity faces the axis, so negating x and z gives the outward
            // direction, whose angle is the entity's current position around the cylinder.
            dir0.x = -dir0.x;
            dir0.z = -dir0.z;
            float dot0 = Vector3.Dot(Vector3.right, dir0);
            mRotation = Mathf.Acos(dot0);
            if (dir0.x >= 0 && dir0.z >= 0)
                mRotation = mRotation;
            else if (dir0.x <= 0 && dir0.z >= 0)
                mRotation = mRotation;
            else if (dir0.x <= 0 && dir0.z <= 0)
                mRotation = -mRotation;
            else if (dir0.x >= 0 && dir0.z <= 0)
                mRotation = -mRotation;

            // dir.x is used directly as a cosine, so dir should have unit length. Example: (0,0,1)
            // gives pi/2, so all speed is vertical, while (1,0,0) gives all horizontal speed.
            float dot = Vector3.Dot(Vector3.right, dir);
            float rotation = Mathf.Acos(dot);
            if (dir.x >= 0 && dir.z >= 0)
                rotation = rotation;
            else if (dir.x <= 0 && dir.z >= 0)
                rotation = rotation;
            else if (dir.x <= 0 && dir.z <= 0)
                rotation = -rotation;
            else if (dir.x >= 0 && dir.z <= 0)
                rotation = -rotation;
            float xx = Mathf.Cos(rotation) * mSpeed;
            mSpeedY = Mathf.Sin(rotation) * mSpeed;
            //轨迹长度是r_x = R + H c * cos(degree) && R_y = R + Hc*sin(degree) && R^2+ H^2 = (r_x-R)^2 + (ry-R)^2
            mXWSpeed = xx / mRadius; // 线速度 / R = 角速度
            mIsClimbIng = true;
        }

        public void ClimbCylinderTop()
        {
            mIsClimbIng = false;
            // Puts the entity on the axis at the top.
            this.Entity.Position = mCenter + new Vector3(0, mHeight, 0);
        }

        /// <summary>
        /// Reused on every frame instead of building a new vector.
        /// </summary>
        private Vector3 newActorPosition = new Vector3();
        public override void Update()
        {
            base.Update();
            // A direction must be set (mDegree not 999) before anything moves.
            if (mIsClimbIng && mDegree != 999)
            {
                float newY = this.Entity.Position.y + Time.smoothDeltaTime * mSpeedY;
                mRotation += Time.smoothDeltaTime * mXWSpeed;
                float newX = mCenter.x + Mathf.Cos(mRotation) * mRadius;
                float newZ = mCenter.z + Mathf.Sin(mRotation) * mRadius;
                newActorPosition.x = newX;
                newActorPosition.z = newZ;
                newActorPosition.y = newY;

                // Above the top, the angle still advances but y keeps its old value, and mClimbTop
                // is called on every frame this holds.
                if (newY > mCenter.y + mHeight)
                {

                    newY = Entity.Position.y;
                    newActorPosition.y = newY;
                    if (mClimbTop != null)
                        mClimbTop(Entity.Position);
                }
                else if (newY < mCenter.y && mSpeedY < 0)
                {

                    // This only happens while descending; the callback gets the position before
                    // this step, and the return leaves the entity unmoved.
                    if (mClimbOver != null)
                        mClimbOver(Entity.Position);
                    StopClimbCylinder();
                    return;
                }
                Entity.Position = newActorPosition;
                Entity.Transform.LookAt(new Vector3(mCenter.x, newY, mCenter.z));
            }
        }


        public void ClimbTopMoveDir(float degree, float shift = 0.0f, Action<Vector3> downCylinder = null)
        {
            this._startDown = downCylinder;
            // The cast comes before the integer division, so the value snaps toward zero: 47
            // becomes 40 and -30 becomes -20.
            int newDegree = (int)degree / 20;
            degree = newDegree * 20;

            _matDir.SetTRS(Vector3.zero, Quaternion.Euler(0, degree + shift, 0), Vector3.one);


            // Turns the camera's forward by degree + shift about world Y; it is then flattened to
            // the ground plane.
            _moveDir = _matDir.MultiplyVector(MUEngine.MURoot.MUCamera.Camera.transform.forward);

            _moveDir.y = 0;
            _moveDir.Normalize();


            // The actor turns about its own current up axis.
            Vector3 rotateUp = Actor.Rotation * Vector3.up;
            // 原本方向操作
            Vector3 realMoveDir = _moveDir;
            // If the camera looks straight down, the flattened vector is zero and the actor is not
            // turned.
            if (realMoveDir.magnitude < 0.001)
                return;
            Quaternion rot = Quaternion.LookRotation(realMoveDir, Vector3.up);

            // 旋转部分
            if (this.Actor.RotateUpVector)
            {
                // For an actor with a tilted up vector, the level heading is carried by the
                // rotation from world up to the actor's up and then used with that up vector.
                Vector3 originalDir = rot * Vector3.forward;
                Quaternion upRot = Quaternion.FromToRotation(Vector3.up, rotateUp);
                originalDir = upRot * originalDir;
                if (originalDir.magnitude < 0.001)
                    return;
                rot = Quaternion.LookRotation(originalDir, rotateUp);
            }


            Actor.Rotation = rot;
            if (this._startDown != null)
            {
                // The callback gets the actor's resulting orientation, not the raw move direction.
                this._startDown(this.Actor.Orientation);
            }
        }
        /// <summary>
        /// 999 means no climb direction is set; Update moves only when it differs.
        /// </summary>
        private int mDegree = 999;

        private Vector3 mCenter = Vector3.zero;

        private float mHeight = 2;

        private float mRadius;

        private bool mIsClimbIng = false;

        /// <summary>
        /// Angle in radians around the axis, measured from +X toward +Z.
        /// </summary>
        private float mRotation = 0;

        private float mSpeed;

        /// <summary>
        /// Angular speed in radians per second around the axis.
        /// </summary>
        private float mXWSpeed;

        /// <summary>
        /// Vertical speed in units per second.
        /// </summary>
        private float mSpeedY;

        private Action<Vector3, float> mChangeDir;

        private Action<Vector3> mClimbOver;

        private Action<Vector3> mClimbTop;


        Matrix4x4 _matDir = default(Matrix4x4);
        Vector3 _moveDir = Vector3.zero;

        /// <summary>
        /// Null when the entity is not an MUActorEntity; ClimbTopMoveDir relies on it.
        /// </summary>
        internal MUActorEntity Actor
        {
            get
            {
                return this.Entity as MUActorEntity;
            }
        }

        private Action<Vector3> _startDown;
    }
}
