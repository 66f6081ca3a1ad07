/*
 * Moves an actor along a straight line or a ballistic curve. Each Update places it by the closed
 * form beginPos + v·t + a·t²/2 instead of stepping position by velocity. Before a curve starts,
 * CheckDest simulates the path in 0.1 second steps against Actor.CheckPositionForFly to find where
 * and when it lands. If no valid landing is found, a second pass with only the vertical speed
 * supplies the target. SyncCurveSpeed re-plans a running curve from the actor's current position
 * and facing. End stops the move, may snap to mTargetPos, then fires the one-shot reach callback
 * and the actor's OnUserStopCurve.
 */
using System;
using MUCore;
using UnityEngine;
using MUEngine.Implement;

namespace MUEngine.Implement
{
	using Action=Action;

    internal class GOEEntityCurveMove : MUEntityComponent
	{
		private bool isMoving = false;
		/// <summary>
		/// True when the planned path reaches a valid landing; while false, any invalid frame in
		/// Update sets hitBlock.
		/// </summary>
		private bool canArrive = false;
		/// <summary>
		/// Set for linear moves and for curves whose duration exceeds 10. Combined with !canArrive,
		/// it makes End snap the actor to mTargetPos.
		/// </summary>
		private bool isTotarget = false;
		/// <summary>
		/// Once set, it stays set until a new move starts. From then on, horizontal position is
		/// held at mSafePos and only the height follows the curve.
		/// </summary>
		private bool hitBlock = false;

        /// <summary>
        /// Time elapsed since mBeginPos, clamped to mTimeOut.
        /// </summary>
        private float mTime ;		
		private float mTimeOut ;
		private float mDuration ;
		
		private Vector3 mSpeed ;
        private Vector3 mAccSpeed;
        private Vector3 mBeginPos;
		private Vector3 mBeginSpeed;
        private Vector3 mTargetPos;
		/// <summary>
		/// Last position CheckPositionForFly accepted during Update.
		/// </summary>
		private Vector3 mSafePos;
		
		private Vector2 mSpeedH ;		
		private Vector2 mAccH ;
        
        private float mSpeedV;
        private float mAccV;

		private float mDistTrigger = 0.1f;
		
		/// <summary>
		/// Called at most once per move, with the height above ground, when the actor is descending
		/// within GetDistTrigger of the ground.
		/// </summary>
		private Action<float> mCloseToGround ;

		private Action mOnReach ;

		/// <summary>
		/// How far below ground a frame may dip before it counts as invalid.
		/// </summary>
		private float mDist = 0.5f;

        private GameObject lineRenderRes;
        private LineRenderer lineRenderForcast;
        private LineRenderer lineRenderInfact;

        internal MUActorEntity Actor { get { return this.Entity as MUActorEntity; } }

        public override void Start()
        {
            base.Start();
        }
		
		public override void Update()
        {
            base.Update();
			
			if(!isMoving)
			{
				return;
			}
            if(Entity == null)
            {
                return;
            }
			 
            var realDur = Time.deltaTime;

            mTime += realDur;

            if (mTime > mTimeOut)
            {
                mTime = mTimeOut;
            }

            // mSpeed is integrated only to track the current velocity for the descent checks and
            // SyncCurveSpeed; position comes from the closed form below.
            mSpeed += mAccSpeed * realDur;
			
			var pos = Actor.Position;            
			
			Vector2 offsA = mSpeedH * mTime + mAccH * mTime * mTime * 0.5f;	
            var offsB = mSpeedV*mTime + mAccV * mTime * mTime*0.5f;
            Vector3 newPos = new Vector3(offsA.x, offsB, offsA.y)+mBeginPos;

		    var npos = newPos;
		    // CheckPositionForFly may rewrite npos, and its y is then used as the ground height.
		    bool valid = Actor.CheckPositionForFly(ref npos);
		    bool quitOnDrop = false;

            if (valid)
            {
                mSafePos = npos;
            }

            float ground = npos.y;

			// A frame more than mDist below ground, while the actor is already below ground,
			// counts as invalid.
			if(newPos.y < ground - mDist && pos.y < ground)
			{
				valid = false;		
			}
			
            if (!valid && !canArrive)
            {
                hitBlock = true;
            }

			// Example: blocked at x = 5 while the curve wants x = 7, the actor stays at x = 5 but
			// still takes the curve's height.
			if(hitBlock)
			{
				newPos = new Vector3(mSafePos.x, newPos.y, mSafePos.z);
				npos = mSafePos;
            }

            ground = npos.y;

            // Dropping below ground while falling puts the actor on the ground position and ends
            // the move this frame.
            if (mSpeed.y < 0 && newPos.y < ground)
            {
                newPos = npos;
                quitOnDrop = true;
			}

            DrawPointFact(newPos);
			 			
			Actor.Position = newPos;

            if (mTime >= mTimeOut)
            {
                End();
            }
            else
            if (quitOnDrop)
            {                
                End();
            }
            else
			{
				float dist = newPos.y - ground;
				if(mSpeed.y < 0 && dist <= GetDistTrigger())
				{
					if(mCloseToGround != null)
					{
						mCloseToGround(dist);
						mCloseToGround = null;
					}					
				}
			}
        }
		
		/// <summary>
		/// The absolute value keeps the trigger distance positive even for a negative height
		/// offset.
		/// </summary>
		private float GetDistTrigger()
		{
			return Math.Abs (Actor.HeightOffset);
		}
		
		/// <summary>
		/// Dry-runs the same closed-form path in 0.1 s steps, at most 100 steps. It stops on
		/// landing, on sinking below ground while falling, or at duration. It returns the landing's
		/// validity with targetPos at the final point, or false with targetPos at the last valid
		/// point. duration is overwritten with the simulated time.
		/// </summary>
		private bool CheckDest(Vector3 pos, Vector3 speed, Vector3 acc, ref Vector3 targetPos, ref float duration)
        {	
			bool readyArrive = false;
			var curPos = pos;
			var curSpeed = speed;
			var curAcc = acc;
			Vector2 speedH = new Vector2(speed.x, speed.z);
			Vector2 accH = new Vector2(acc.x, acc.z);
			
			float speedV = speed.y;
			float accV = acc.y;
			
			var safePos = pos;

            var testT = 0.1f;
            var testTime = 0.0f;
			
			bool quitOnDrop =false;
			
			for(int i = 0; i < 100; i++)
			{				
				// A start at or below y = 0 stops before any step, leaving duration 0 and
				// targetPos at the start.
				if(curPos.y <= 0)
				{
					break;
				}
				
                curSpeed = curSpeed + curAcc * testT;
                testTime += testT;

                if(testTime > duration)
                {
                    testTime = duration;
                }
				
				var tDur0= testTime;

				Vector2 curPosH = speedH * tDur0 + accH * tDur0 * tDur0 * 0.5f;	
                var curPosV = speedV*tDur0+accV*tDur0*tDur0*0.5f;
                Vector3 newPos = new Vector3(curPosH.x,curPosV,curPosH.y)+pos;

				var npos = newPos;
                bool valid = Actor.CheckPositionForFly(ref npos);                               

				float ground = npos.y;

                // Below ground: if the previous sample was above ground and falling, this is the
                // landing point; if it was already below, the path is invalid here.
                if (newPos.y < ground)
                {
                    if (curPos.y > ground)
                    {
					    if(curSpeed.y < 0)
					    {
                            newPos = npos;
							readyArrive = valid;
					    }
                    }
                    else
                    {
                        readyArrive = false;
                        valid = false;
                    }					
					
					if(curSpeed.y < 0)
					{
						quitOnDrop = true;
					}
				}

				if(valid)
				{
					safePos = newPos;
				}

                // Reaching duration counts as arrival only if this last sample is valid.
                if (testTime >= duration)
                {
                    readyArrive = valid;
                    quitOnDrop = true;
                }
				
				curPos = newPos;

                DrawPoint(newPos);

				if(quitOnDrop)
				{
					break;
				}
            }

            duration = testTime;

            if (!readyArrive)
            {
                targetPos = safePos;
                return false;
            }
            else
            {
                targetPos = curPos;

                return Actor.CheckPositionForFly(ref curPos);
            }            
        }

		/// <summary>
		/// Constant-velocity move to endPos; canArrive is set true, so no path is simulated.
		/// Example: (0,0,0) to (10,0,0) over 2 s gives speed (5,0,0).
		/// </summary>
		internal void MoveLinear(Vector3 endPos, float duration, Action onReach)
		{
			if(IsMoving)
			{
				End ();
			}
			
			mBeginPos = Actor.Position;
            mTargetPos = endPos;

            mBeginSpeed = (endPos - Actor.Position) / duration;

            mSpeed = mBeginSpeed;
            mAccSpeed = Vector3.zero;

            mDuration = duration;
			
			mSpeedH = new Vector2(mSpeed.x, mSpeed.z);
            mAccH = new Vector2(mAccSpeed.x, mAccSpeed.z);
            
            mSpeedV = mSpeed.y;
            mAccV = mAccSpeed.y;
			
			IsMoving = true;
            mTime = 0;
			canArrive = true;
			isTotarget = true;
			hitBlock = false;
			
            mTimeOut = duration;
			
			mCloseToGround = Actor.OnCloseToGround;

			mOnReach = onReach;
		}
		
		/// <summary>
		/// Predicts a landing point without starting a move. If no valid landing exists, it runs a
		/// vertical-only pass from the first pass's last valid point. duration returns the
		/// simulated time of whichever pass ran last.
		/// </summary>
		internal Vector3 GetCurveTarget(Vector3 pos, Vector3 beginSpeed, Vector3 accSpeed, ref float duration)
		{
			Vector3 targetPos = pos;
			
			float retTime = duration;
			
			bool res = CheckDest(pos, beginSpeed, accSpeed, ref targetPos, ref retTime);
			
			if(!res)
			{
				retTime = duration;
				CheckDest(targetPos, new Vector3(0.0f, beginSpeed.y, 0.0f), accSpeed, ref targetPos, ref retTime);
			}
			
			duration = retTime;
			return targetPos;
		}
		
		internal float GetCurveDuration()
		{
			return mTimeOut;
		}

		/// <summary>
		/// Rebuilds the starting velocity with its horizontal speed turned toward the actor's
		/// current facing, keeping the starting vertical speed.
		/// </summary>
		internal Vector3 GetCurveSpeed()
		{
			var mSpeedScale = mSpeedH.magnitude;
            var ori = Actor.Orientation;
	        var oriH = new Vector2(ori.x, ori.z);
	        var tempHSpeed = (Vector3)(oriH.normalized * mSpeedScale);
	        return new Vector3(tempHSpeed.x, mSpeedV, tempHSpeed.y);
		}
		
		/// <summary>
		/// Re-plans the running curve from the current position, pointing the current horizontal
		/// speed along the facing. It returns zero and changes nothing when blocked, when the
		/// position fails CheckPositionForFly, or when the new path cannot land. Otherwise it
		/// restarts timing here and returns the new target, with duration set to the new time-out.
		/// </summary>
		internal Vector3 SyncCurveSpeed(ref float duration)
		{
			if(hitBlock)
			{
				return Vector3.zero;
			}
			
			var pos = Actor.Position;
            if(!Actor.CheckPositionForFly(ref pos))
            {
                return Vector3.zero;
            }
            var mSpeedScale = new Vector2(mSpeed.x, mSpeed.z).magnitude;
            var ori = Actor.Orientation;
	        var oriH = new Vector2(ori.x, ori.z);
	        var tempHSpeed = oriH.normalized * mSpeedScale;
	        ori = new Vector3(tempHSpeed.x, mSpeed.y, tempHSpeed.y);
			
			Vector3 targetPos = Vector3.zero;
			
			float retTime = mTimeOut - mTime;
			
            // For durations above 100, the full mDuration is simulated instead of the time left.
            if(mDuration > 100)
            {
                retTime = mDuration;
            }

	        var res = CheckDest(Actor.Position, ori, mAccSpeed, ref targetPos, ref retTime);
			if(!res)
			{
				return Vector3.zero;
			}

            canArrive = res;
            mTimeOut = Math.Min(retTime, mDuration);
	        mTime = 0;
    		
	        mSpeedH = tempHSpeed;
	        mSpeedV = ori.y;
	        mSpeed = ori;
	        mBeginSpeed = ori;
	        mTargetPos = targetPos;
            mBeginPos = Actor.Position;
			
			duration = mTimeOut;
			return targetPos;
		}
		
		/// <summary>
		/// The path is planned up front so that mTargetPos and mTimeOut are known. The move times
		/// out at the earlier of the simulated landing and duration.
		/// </summary>
		internal void MoveCurve(Vector3 beginSpeed, Vector3 accSpeed, float duration, Action onReach)
		{		
			if(IsMoving)
			{
				End ();
			}
			
            InitLineRender() ;
			
			mBeginPos = Actor.Position;
            mBeginSpeed = beginSpeed;

            mSpeed = beginSpeed;
            mAccSpeed = accSpeed;
			
			mSpeedH = new Vector2(mSpeed.x, mSpeed.z);
            mAccH = new Vector2(mAccSpeed.x, mAccSpeed.z);
            
            mSpeedV = mSpeed.y;
            mAccV = mAccSpeed.y;
			
			IsMoving = true;
			hitBlock = false;
			isTotarget = duration > 10;
			
            mTime = 0;
			
 			mCloseToGround = Actor.OnCloseToGround;
			
			mDuration = duration;
			
			float outDur = duration;
			canArrive = CheckDest(Actor.Position, mSpeed, mAccSpeed, ref mTargetPos, ref outDur);
			if(!canArrive)
			{
				outDur = duration;
				CheckDest(Actor.Position, new Vector3(0.0f, mSpeed.y, 0.0f), mAccSpeed, ref mTargetPos, ref outDur);
			}			

            mTimeOut = Math.Min(outDur, duration);

            mOnReach = onReach;

			mDistTrigger = GetDistTrigger();
		}

        private void InitLineRender()
        {

        }

        private void UninitLineRender()
        {

        }

        private void DrawPoint(Vector3 point)
        {

        }

        private void DrawPointFact(Vector3 point)
        {

        }
		
		/// <summary>
		/// Unlike PauseMove, this drops the reach callback so it cannot fire later; neither method
		/// calls End.
		/// </summary>
		internal void StopMove()
		{
			IsMoving = false;
			mOnReach = null;
		}

		internal void PauseMove()
		{
			IsMoving = false;
		}
		
		internal void ResumeMove()
		{
			IsMoving = true;
		}

		/// <summary>
		/// Position checks on place change are switched off while moving and back on when movement
		/// stops.
		/// </summary>
		internal bool IsMoving 
		{
			get
			{
				return isMoving;
			}
			
			set
			{
				isMoving = value;
				Actor.NeedCheckPositionWhenPlaceChang = !isMoving;
			}
		}
		
		private bool isfix()
		{
			return !canArrive && isTotarget;
		}
		
		/// <summary>
		/// The callback is cleared before it is invoked, so a callback that starts a new move keeps
		/// the new mOnReach.
		/// </summary>
		private void End()
        {
            IsMoving = false;
            if (isfix())
			{
				Actor.CheckAndSetPosition(ref mTargetPos);
			}
			
            if (mOnReach != null)
            {
                Action onReach = mOnReach;
				mOnReach = null;

				onReach();
            }
			
            if (Actor.OnUserStopCurve != null)
            {
                Actor.OnUserStopCurve(Actor.Position);
            }
        }
	}
}
