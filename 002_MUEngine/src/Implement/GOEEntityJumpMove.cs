/*
 * Moves an actor along a jump arc made of a horizontal step along Dir at Speed and a vertical
 * speed that Gravity changes every frame. Starting or redirecting a jump first simulates the arc
 * in 0.1-second steps to predict a walkable landing point. It passes the start position and that
 * point to the start or change-direction callback, and later clamps horizontal travel so it never
 * goes past that point. Update then advances the actor each frame and switches the state from up
 * to down once the vertical speed turns negative. It reports actors it newly touches, and when
 * falling below terrain height it snaps the actor to the ground and returns the state to JUMP_NO.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MUEngine.Implement
{
    //角色向指定方向跳跃,  因此也使用重力值
    internal class GOEEntityJumpMove : MUEntityComponent
    {
        /// <summary>
        /// Vertical speed in units per second, positive upward; Update integrates it in place,
        /// while the landing prediction works on a local copy.
        /// </summary>
        private float mSpeedY = 0;
        private Vector3 mDir = Vector3.zero;
        private float mSpeed = 0;
        /// <summary>
        /// Added to SpeedY once per second of time; with speedY 5 and g -10 the actor rises for 0.5
        /// s before the state turns to JUMP_DOWN.
        /// </summary>
        private float mGravity = -1;
        /// <summary>
        /// Scratch position rebuilt every Update and then written to Actor.Position.
        /// </summary>
        private Vector3 mNewPostion = Vector3.zero;
        /// <summary>
        /// While JUMP_NO, Update leaves the actor alone; StartJumpMove only accepts a new jump from
        /// this state unless mCanJumpSteps is set.
        /// </summary>
        private JUMP_STATE mJumpState = JUMP_STATE.JUMP_NO;
        /// <summary>
        /// Actors already reported during the current jump; StartJumpMove and StopJumpMove clear
        /// it, so each actor triggers the collision callback at most once per jump.
        /// </summary>
        private List<Entity> mCollisionList = new List<Entity>();
        private System.Action<Entity, int> mCollisionAction;
        private System.Action<Vector3, Vector3, Vector3> mJumpStartAction;
        private System.Action<Vector3, Vector3> mJumpChangeDirAction;
        private System.Action<Vector3> mJumpEndAction;
        /// <summary>
        /// Initialised false; while it stays false, a jump already in progress ignores further
        /// StartJumpMove calls.
        /// </summary>
        private bool mCanJumpSteps = false;

        /// <summary>
        /// 期望的
        /// </summary>
        private Vector3 mStartPos = Vector3.zero;
        /// <summary>
        /// Predicted landing point from TryGetReasonablePosition; Update pins the horizontal
        /// position to it once travel from mStartPos reaches its distance.
        /// </summary>
        private Vector3 mExpectPos = Vector3.zero;
        /// <summary>
        /// Reused scratch values that hold the XZ parts of the start, candidate and landing
        /// positions for CheckNearExpectPos.
        /// </summary>
        private Vector2 startVector2 = Vector2.zero;
        private Vector2 nextVector2 = Vector2.zero;
        private Vector2 expectVector2 = Vector2.zero;

        /// <summary>
        /// Also chooses which callback GetTheoryDownPosition fires: the change-direction one when
        /// true, the start one when false.
        /// </summary>
        private bool mChangeDir;     //标记是否改方向

        /// <summary>
        /// Null when the owning entity is not an MUActorEntity; the members below use it without a
        /// check.
        /// </summary>
        internal MUActorEntity Actor { get { return this.Entity as MUActorEntity; } }

        public float SpeedY { get { return mSpeedY; } set { mSpeedY = value; } }

        public float Gravity { get { return mGravity; } set { mGravity = value; } }

        public float Speed { get { return mSpeed; } set { mSpeed = value; } }

        public Vector3 Dir { get { return mDir; } set { mDir = value; } }

        public GOEEntityJumpMove()
        {
            // Stays disabled until StartJumpMove turns it on.
            mEnable = false;
        }

        public void StartJumpMove(float speedY, float g, float speed, Vector3 dir, System.Action<Vector3, Vector3, Vector3> jumpStart, System.Action<Vector3> jumpEnd, System.Action<Entity, int> collisionAction)
        {
            if (mJumpState == JUMP_STATE.JUMP_NO || mCanJumpSteps)
            {
                //新的跳跃状态,改方向状态为假
                mChangeDir = false;
                Enable = true;

                SpeedY = speedY;
                Gravity = g;
                Speed = speed;
                Dir = dir;

                // The callbacks must be stored before GetTheoryDownPosition runs, because it calls
                // mJumpStartAction right away with the new start and predicted landing.
                mJumpStartAction = jumpStart;
                mJumpEndAction = jumpEnd;
                mCollisionAction = collisionAction;

                mCollisionList.Clear();
                GetTheoryDownPosition();

                // The state is set only after the prediction, so movement begins on the next
                // Update.
                mJumpState = JUMP_STATE.JUMP_UP;
            }
        }

        public void StopJumpMove()
        {
            // Also used as the landing path in Update, so a finished jump leaves the component
            // disabled with an empty list.
            mCollisionList.Clear();
            Enable = false;
            mJumpState = JUMP_STATE.JUMP_NO;
        }

        /// <summary>
        /// 改变方向
        /// </summary>
        public void ChangeJumpDir(Vector3 dir, System.Action<Vector3, Vector3> jumpDirChange)
        {
            //改方向状态为真
            mChangeDir = true;
            // Recomputes the landing point from the actor's current position, so mStartPos moves
            // there too; vertical speed and jump state carry on unchanged.
            Dir = dir;
            mJumpChangeDirAction = jumpDirChange;
            GetTheoryDownPosition();
        }

        /// <summary>
        /// 外部接口 改自动跳起中,或跳跃中前进的速度
        /// </summary>
        /// <param name="speed"></param>
        public void ChangeJumpSpeed(float speed)
        {
            // Takes effect on the next Update, but mExpectPos is not recomputed, so the horizontal
            // clamp still uses the landing point predicted with the old speed.
            Speed = speed;
        }

        /// <summary>
        /// 取得期望的方向
        /// </summary>
        private void GetTheoryDownPosition()
        {
            // Both values come from the same Actor.Position, so the clamp in CheckNearExpectPos
            // measures from the point where the prediction began.
            mExpectPos = TryGetReasonablePosition();
            mStartPos = Actor.Position;

            //判断是否是改方向操作
            if (mChangeDir)
            {
                if(mJumpChangeDirAction != null)
                {
                    mJumpChangeDirAction(mStartPos, mExpectPos);
                }
            }
            else if (mJumpStartAction != null)
            {
                mJumpStartAction(mStartPos, Dir, mExpectPos);
            }
        }

        /// <summary>
        /// 取得理论上反斜抛的落点
        /// </summary>
        /// <returns></returns>
        private Vector3 TryGetReasonablePosition()
        {
            // Steps the arc forward in fixed 0.1 s steps until the point drops below the terrain.
            // Example: Dir (1,0,0), Speed 5, SpeedY 5, Gravity -10 gives 0.5 horizontal per step
            // and vertical steps of 0.4, 0.3, 0.2, 0.1, 0, -0.1 and so on. On flat ground the
            // point first goes below the start height on the tenth step, about 5 units ahead.
            bool bFind = false;
            Vector3 theoryPos = Actor.Position;
            float speedY = SpeedY;
            float deltaY = 0.0f;

            while (!bFind)
            {
                theoryPos += Dir * 0.1f * Speed;
                // Speed is updated before the displacement, the same order Update uses, so the
                // prediction and the live motion follow the same integration rule.
                speedY += Gravity * 0.1f;
                deltaY = speedY * 0.1f;
                theoryPos.y += deltaY;

                // Landing is detected only when the point is strictly below this height, so a
                // point resting exactly on the ground keeps stepping.
                float terrainY = MURoot.Scene.GetDetourHeight(Actor, theoryPos);
                //理论的落点在地面上时进入下列判断
                if (theoryPos.y < terrainY)
                {
                    //是0: 按当前落点判断是否可行走
                    bool isWalkable = MURoot.Scene.IsPositionWalkable(Actor, theoryPos);
                    //1:  用循环判断,因第0 步符合,所以不进循环,
                    while (!isWalkable)
                    {
                        //第0 步不符合,不断的减移动距离
                        theoryPos -= Dir * Speed;
                        //将之前的判断放置在这里
                        isWalkable = MURoot.Scene.IsPositionWalkable(Actor, theoryPos);
                        //不可行走, 再找最近的可行走的理论落点
                        theoryPos.y = MURoot.Scene.GetDetourHeight(Actor, theoryPos);
                        // Walkability is tested before the height is replaced. On the first
                        // walkable point, a raycast up to ten seconds of travel ahead supplies the
                        // final position, and the loop then ends because isWalkable is true.
                        if (isWalkable)
                        {
                            Vector3 targetPosTemp = new Vector3();
                            Vector3 nearPosTemp = Vector3.zero;
                            //射线求出 
                            MURoot.Scene.GetRaycast(Actor, theoryPos, theoryPos + Dir * Speed * 10, out targetPosTemp, out nearPosTemp);

                            // The height written into the raycast result is sampled at the
                            // stepped-back walkable point, not at the raycast result itself.
                            terrainY = MURoot.Scene.GetDetourHeight(Actor, theoryPos);
                            targetPosTemp.y = terrainY;
                            theoryPos = targetPosTemp;
                        }
                    }
                    // Reached on the first sample below the terrain, whether or not any stepping
                    // back took place.
                    bFind = true;
                }
            }
            return theoryPos;
        }

        public override void Update()
        {
            base.Update();

            if (mJumpState != JUMP_STATE.JUMP_NO)
            {
                // Time.smoothDeltaTime drives both the vertical and the horizontal motion, so both
                // stay on the same timing.
                SpeedY += Gravity * Time.smoothDeltaTime;
                float deltaMoveY = SpeedY * Time.smoothDeltaTime;

                // Integrated from the actor's current height rather than from the predicted arc,
                // so the live path can differ slightly from the prediction.
                float finalPosY = Actor.Position.y + deltaMoveY;

                // Landing is only checked in JUMP_DOWN, so rising past higher terrain does not end
                // the jump.
                if (mJumpState == JUMP_STATE.JUMP_UP && SpeedY < 0)
                {
                    mJumpState = JUMP_STATE.JUMP_DOWN;
                }
                // 检测自由下落的刷新时，是否碰到Actor区域
                CheckJumpUpCollision();

                //水平位置
                Vector3 horizontalPos = Actor.Position + Dir * Time.smoothDeltaTime * Speed;
                // Only the XZ of this candidate is used; the vertical position comes from
                // finalPosY.
                float terrainYTemp = MURoot.Scene.GetDetourHeight(Actor, horizontalPos);

                horizontalPos.y = terrainYTemp;
                //判断是否超过跳跃的理论落点
                bool bnearExpectPos = CheckNearExpectPos(horizontalPos);
                // Once a step would carry the actor at least as far from the start as the landing
                // point, the XZ is pinned there and the rest of the fall is purely vertical.
                if (bnearExpectPos)
                {
                    mNewPostion.x = mExpectPos.x;
                    mNewPostion.z = mExpectPos.z;
                }
                else
                {
                    mNewPostion.x = horizontalPos.x;
                    mNewPostion.z = horizontalPos.z;
                }

                if (mJumpState == JUMP_STATE.JUMP_DOWN)
                {
                    float terrainY = MURoot.Scene.GetDetourHeight(Actor, mNewPostion);
                    // The terrain is sampled at the clamped XZ, so the landing happens at the spot
                    // the actor is about to occupy.
                    if (finalPosY < terrainY)
                    {
                        finalPosY = terrainY;
                        // The state resets even when no end callback is set; in that case the
                        // component stays enabled and its collision list is not cleared.
                        mJumpState = JUMP_STATE.JUMP_NO;

                        if (mJumpEndAction != null)
                        {
                            mNewPostion.y = finalPosY;
                            // The callback receives the landing position before Actor.Position is
                            // assigned below, so during the call the actor still holds last
                            // frame's position.
                            mJumpEndAction(mNewPostion);
                            StopJumpMove();
                        }
                    }
                    mNewPostion.y = finalPosY;
                }
                // Assigned in both states; the assignments inside the falling branch store the
                // same value.
                mNewPostion.y = finalPosY;
                Actor.Position = mNewPostion;
            }
        }

        /// <summary>
        /// 判断下一水平位置是否超过期望的点
        /// </summary>
        /// <param name="nextPos"></param>
        /// <returns></returns>
        private bool CheckNearExpectPos(Vector3 nextPos)
        {
            startVector2.x = mStartPos.x;
            startVector2.y = mStartPos.z;
            nextVector2.x = nextPos.x;
            nextVector2.y = nextPos.z;
            expectVector2.x = mExpectPos.x;
            expectVector2.y = mExpectPos.z;

            float splitVecMove = Vector2.Distance(nextVector2, startVector2);
            float splitVecExpect = Vector2.Distance(expectVector2, startVector2);

            if (splitVecMove >= splitVecExpect)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Skipped when this entity has almost no collision radius. It considers only visible actor
        /// entities with a radius of at least 0.01, other than itself, and returns at the first one
        /// it intersects. As a result, at most one actor is reported per frame, and an actor
        /// already listed returns true without calling back again.
        /// </summary>
        private bool CheckJumpUpCollision()
        {

            if (Entity.CollisionRadius < 0.001f) return false;
            MUSceneEntityContainer scene = Entity.Scene.GetComponent<MUSceneEntityContainer>();
            for (int i = 0; i < scene.GetEntityCount(); ++i)
            {
                Entity entity = scene.GetEntityByIndex(i);
                if (entity == null) continue;
                if (entity.CollisionRadius < 0.01f) continue;
                if (!entity.Visible) continue;
                if (entity.GUID == Entity.GUID) continue;
                if (entity is MUActorEntity == false) continue;
                if (Entity.Intersect(entity.BoundInScene))
                {
                    if (mCollisionList.IndexOf(entity) < 0)
                    {
                        if (mCollisionAction != null)
                        {
                            // The state is passed as an int so the listener can tell a hit while
                            // rising from a hit while falling.
                            mCollisionAction(entity, (int)mJumpState);
                        }
                        mCollisionList.Add(entity);
                    }
                    return true;
                }
            }

            return false;
        }
    }
}
