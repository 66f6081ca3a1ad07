/*
 * Moves an actor each frame in one of two modes. In path mode, waypoints copied by StartPath are
 * used up from the front. In direction mode, a fixed heading is followed only while the next spot
 * is walkable. Every path entry point (path-finding MoveTo, straight moves, server MovePos) goes
 * through StartPath, which ends direction mode, and MoveDir in turn ends path mode. Speed is an
 * explicit value if given, otherwise the actor's speed times its percentage. On arrival the
 * callback is cleared before it runs, so it can start a new move.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// Walks an actor along a path (from the scene's path finder, or given) at the actor's move
    /// speed, facing the way it goes, and calls the move's callback at the end. Also moves in a
    /// fixed direction (stick input) while the ground ahead is walkable.
    /// </summary>
    public class MUEntityMoveTo : MUEntityComponent
    {
        /// <summary>
        /// Copy of the path as started, never used up; it is returned by GetMovePath.
        /// </summary>
        private List<Vector3> mMovePath = new List<Vector3>();
        /// <summary>
        /// Remaining waypoints. Update removes each one as it is reached, and the last entry is the
        /// destination.
        /// </summary>
        private List<Vector3> mCurPath = new List<Vector3>();
        private Action mOnReach;
        private bool mMoving = false;
        private bool mPaused = false;
        /// <summary>
        /// A negative value means the actor's own speed is used.
        /// </summary>
        private float mSpeed = -1.0f;
        private bool mKeepFace = false;
        /// <summary>
        /// Unit direction of the latest step, zeroed on stop and on arrival; AdjustRotate faces
        /// along it.
        /// </summary>
        private Vector3 mMoveDir = Vector3.zero;

        private bool mDirMoving = false;
        private Vector3 mDir = Vector3.zero;

        public bool CombatStateMove { get; set; }

        public bool IsMoving
        {
            get { return mMoving || mDirMoving; }
        }

        public Action MoveToFinishCallback
        {
            get { return mOnReach; }
        }

        private MUActorEntity Actor
        {
            get { return Entity as MUActorEntity; }
        }

        public Vector3 GetMoveDir()
        {
            return mMoveDir;
        }

        public List<Vector3> GetMovePath()
        {
            return mMovePath;
        }

        public List<Vector3> GetCurMovePath()
        {
            return mCurPath;
        }

        public Vector3 GetTargetPos()
        {
            // The destination is the last remaining waypoint; with none left, it is the current
            // position.
            if (mCurPath.Count > 0)
            {
                return mCurPath[mCurPath.Count - 1];
            }
            return Entity.Position;
        }

        public List<Vector3> MoveTo(float x, float y, float z, Action onReach)
        {
            return MoveTo(new Vector3(x, y, z), onReach, 0.0f);
        }

        /// <summary>
        /// Finds a path to pos and walks it, stopping dis metres short of the end.
        /// </summary>
        public List<Vector3> MoveTo(Vector3 pos, Action onReach, float dis)
        {
            List<Vector3> paths;
            Entity.Scene.GetPathsNew(Actor, Entity.Position, pos, out paths);
            // An empty path still starts a move, and Update then finishes it on the next frame and
            // calls onReach at once.
            if (paths == null)
            {
                paths = new List<Vector3>();
            }
            if (dis > 0.0f)
            {
                CutPathEnd(paths, dis);
            }
            MoveTo(paths, onReach);
            return paths;
        }

        public List<Vector3> MoveClose(Vector3 pos, Action onClose, float dis)
        {
            return MoveTo(pos, onClose, dis);
        }

        public void MoveTo(List<Vector3> path, Action onReach)
        {
            StartPath(path, -1.0f, false, onReach);
        }

        public List<Vector3> MoveToScreen(float x, float y, Action onReach)
        {
            Vector3 pos = Entity.Position;
            // If the screen point can't be turned into a world point, no move starts and any
            // current one goes on.
            if (!Actor.ScreenToWorldPos(x, y, ref pos))
            {
                return new List<Vector3>();
            }
            return MoveTo(pos, onReach, 0.0f);
        }

        public List<Vector3> MoveToScreenAndGetNear(float x, float y, Action onReach)
        {
            Vector3 pos = Entity.Position;
            // The conversion result is not checked here, so the path search goes to whatever pos
            // holds afterwards, which starts as the current position.
            Actor.ScreenToWorldPos(x, y, ref pos);
            return MoveTo(pos, onReach, 0.0f);
        }

        /// <summary>
        /// Straight to end; a negative speed uses the actor's own.
        /// </summary>
        public void MoveStraight(Vector3 end, float speed, bool keepFace, bool keepAni, Action onReach)
        {
            // A one-point path makes Update head straight to end without path finding.
            StartPath(new List<Vector3> { end }, speed, keepFace, onReach);
        }

        public void MoveStraightByTime(Vector3 end, float time, bool keepFace, bool keepAni)
        {
            float dist = (end - Entity.Position).magnitude;
            // For example, 6 m in 2 s gives 3 m/s, while a time of 0 gives -1, so the actor's
            // speed is used.
            float speed = time > 0.0f ? dist / time : -1.0f;
            StartPath(new List<Vector3> { end }, speed, keepFace, null);
        }

        /// <summary>
        /// Follows a position the server reports: from start straight to end.
        /// </summary>
        public void MovePos(Vector3 start, Vector3 end, Action onReach)
        {
            // The actor is placed at start first, so the move always begins from the reported
            // point.
            Entity.Position = start;
            StartPath(new List<Vector3> { end }, -1.0f, false, onReach);
        }

        public void MoveDir(float degree, float shift)
        {
            // The degree is a yaw around the vertical axis: 0 faces +z and 90 faces +x.
            mDir = Quaternion.Euler(0.0f, degree, 0.0f) * Vector3.forward;
            mDirMoving = true;
            mMoving = false;
            mOnReach = null;
            mCurPath.Clear();
        }

        public void StopMoveDir()
        {
            mDirMoving = false;
            mMoveDir = Vector3.zero;
        }

        /// <summary>
        /// After a jump the walk goes on from where the actor landed, or stops if the jump missed.
        /// </summary>
        public void OnJumpEnd(bool bReached)
        {
            // When the jump reached its target nothing changes, and Update keeps walking the
            // remaining path from the landing spot.
            if (!bReached)
            {
                StopMove();
            }
        }

        public void AdjustRotate()
        {
            if (mMoveDir != Vector3.zero)
            {
                Face(mMoveDir);
            }
        }

        public void PauseMove()
        {
            // This freezes both modes. Time does not build up while paused, because each step uses
            // only the current frame's delta.
            mPaused = true;
        }

        public void RestartMove()
        {
            mPaused = false;
        }

        public void StopMove()
        {
            mMoving = false;
            mDirMoving = false;
            mOnReach = null;
            mCurPath.Clear();
            mMoveDir = Vector3.zero;
        }

        public override void Update()
        {
            if (mPaused || Entity == null || Entity.GameObject == null)
            {
                return;
            }

            // The distance allowed this frame, for example 5 m/s × 0.02 s = 0.1 m.
            float step = CurSpeed() * Time.deltaTime;

            if (mDirMoving)
            {
                Vector3 next = Entity.Position + mDir * step;
                // A blocked step leaves the position, facing and mMoveDir unchanged, and direction
                // mode stays on.
                if (Entity.Scene.IsPositionWalkable(Actor, next))
                {
                    mMoveDir = mDir;
                    Face(mDir);
                    Entity.Position = next;
                }
                return;
            }

            if (!mMoving)
            {
                return;
            }

            Vector3 pos = Entity.Position;
            // A single frame's step can pass several waypoints. For example, with a step of 0.1
            // and the next waypoint 0.04 away, the actor snaps onto it and goes the remaining 0.06
            // toward the one after.
            while (step > 0.0f && mCurPath.Count > 0)
            {
                Vector3 to = mCurPath[0] - pos;
                float dist = to.magnitude;
                // Standing on a waypoint would divide by zero, so the previous direction is kept.
                if (dist > 0.0001f)
                {
                    mMoveDir = to / dist;
                }
                if (dist <= step)
                {
                    pos = mCurPath[0];
                    step -= dist;
                    mCurPath.RemoveAt(0);
                }
                else
                {
                    pos += mMoveDir * step;
                    step = 0.0f;
                }
            }

            if (!mKeepFace && mMoveDir != Vector3.zero)
            {
                Face(mMoveDir);
            }
            Entity.Position = pos;

            if (mCurPath.Count == 0)
            {
                // The callback is cleared before it is invoked, so a move it starts is not wiped
                // out afterwards.
                Action cb = mOnReach;
                mOnReach = null;
                mMoving = false;
                mMoveDir = Vector3.zero;
                if (cb != null)
                {
                    cb();
                }
            }
        }

        private void StartPath(List<Vector3> path, float speed, bool keepFace, Action onReach)
        {
            // Both lists are copies, so later changes to the caller's list don't affect the walk.
            mMovePath = new List<Vector3>(path);
            mCurPath = new List<Vector3>(path);
            mSpeed = speed;
            mKeepFace = keepFace;
            mOnReach = onReach;
            mDirMoving = false;
            mMoving = true;
        }

        private float CurSpeed()
        {
            if (mSpeed >= 0.0f)
            {
                return mSpeed;
            }
            MUActorEntity actor = Actor;
            // Falls back to the engine default speed when the entity is not an actor.
            return actor != null ? actor.MoveSpeed * actor.MoveSpeedPercent : EngineDelegate.DefaultMoveSpeed;
        }

        private void Face(Vector3 dir)
        {
            // Only the horizontal part of the direction counts, so purely vertical motion does not
            // turn the actor.
            dir.y = 0.0f;
            if (dir.sqrMagnitude < 0.000001f)
            {
                return;
            }
            MUActorEntity actor = Actor;
            if (actor != null && actor.RotateSmooth)
            {
                actor.StartSmoothRotation(Quaternion.LookRotation(dir), -1);
            }
            else
            {
                Entity.Orientation = dir.normalized;
            }
        }

        private static void CutPathEnd(List<Vector3> path, float dis)
        {
            // Trims dis metres off the end, but always keeps at least the first point. For
            // example, with A(0,0,0), B(10,0,0), C(10,0,4) and dis 6: segment BC is 4, so C is
            // dropped and dis becomes 2; AB is 10, which is more than 2, so B moves back to
            // (8,0,0).
            while (path.Count > 1 && dis > 0.0f)
            {
                Vector3 last = path[path.Count - 1];
                Vector3 prev = path[path.Count - 2];
                float seg = (last - prev).magnitude;
                if (seg > dis)
                {
                    path[path.Count - 1] = last + (prev - last) / seg * dis;
                    return;
                }
                dis -= seg;
                path.RemoveAt(path.Count - 1);
            }
        }
    }
}
