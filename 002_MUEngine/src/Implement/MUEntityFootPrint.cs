/*
 * Leaves a trail effect and a ring of footprint copies behind an actor's game object.
 * StartFootPrint takes the given objects and schedules the previous effects for delayed removal.
 * It then attaches a trail under the actor and keeps the footprint object hidden under it as a
 * template. In footprint mode, each Update that finds the actor more than DistanceLimit from the
 * last drop point places the next slot of a fixed maxNum-slot array at the actor, reusing slots in
 * a cycle. UpdateDelete destroys detached trails and placed prints after a countdown, while
 * OnDestroy removes everything at once.
 */
using UnityEngine;

namespace MUEngine.Implement
{
    internal class MUEntityFootPrint : MUEntityComponent
    {
        Transform mTarget;

        /// <summary>
        /// Cached after the first successful lookup; it returns null while the entity or its
        /// GameObject is missing and tries again on later calls. The cast assumes the entity is an
        /// MUActorEntity.
        /// </summary>
        internal Transform target
        {
            get
            { 
                if (mTarget != null)
                {
                    return mTarget; 
                }
                if (this.Entity == null)
                {
                    return null;
                }
                if ((this.Entity as MUActorEntity).GameObject == null)
                {
                    return null;
                }

                mTarget = (this.Entity as MUActorEntity).GameObject.transform;
                return mTarget; 
            }
        }

        /// <summary>
        /// -1 means off, 0 trail only and 1 footprints; Update drops prints only in mode 1. The
        /// value 2 is set briefly by the two-object overload before InitTrail and InitFP overwrite
        /// it.
        /// </summary>
        int mType = -1;
        bool mIsOpen = false;

        /// <summary>
        /// Current template: the passed object, reparented under the target and kept inactive; it
        /// is destroyed before any replacement is taken.
        /// </summary>
        GameObject fpObj;
        GameObject mTrailObj;

        bool isDeleteTrail = false;
        /// <summary>
        /// Seconds a detached trail survives before UpdateDelete destroys it.
        /// </summary>
        float mTrailTarTime = 5;
        float mTrailCurTime = 0;

        /// <summary>
        /// Ring of placed footprints; curIdx is the slot the next drop overwrites.
        /// </summary>
        GameObject[] fpObjArr = null;
        int curIdx = 0;
        float mFPCurTime = 0;
        bool isDeleteFP = false;


        /// <summary>
        /// Lets Prepare run once, on the first StartFootPrint call of either overload.
        /// </summary>
        bool IsFirst = true;
        Vector3 oldPos;
        /// <summary>
        /// Minimum 3D distance the target must move between drops; ChangeFPDistanceLimit changes
        /// it.
        /// </summary>
        float DistanceLimit = 1.5f;
        int maxNum = 10;
        /// <summary>
        /// Seconds the placed prints survive after CleanFP schedules them for removal.
        /// </summary>
        float mLifeTime = 10;

        /// <summary>
        /// Clears the template, trail and footprint state; PrepareFP also allocates the slot array,
        /// which the drop code and UpdateDelete rely on.
        /// </summary>
        private void Prepare()
        {

            PreparePublic();
            PrepareTrail();
            PrepareFP();
        }

        public override void Update()
        {
            base.Update();
            // Runs before the target check so pending removals still complete after the actor's
            // GameObject is gone.
            UpdateDelete();
            if (target == null)
            {
                return;
            }

            if (mType != 1)
            {
                return;
            }
            // Example: with DistanceLimit 1.5 and steady steps of 0.2 per frame, a print is
            // dropped every eighth frame, since 1.6 exceeds the limit and 1.4 does not.
            if (Vector3.Distance(oldPos, target.position) > DistanceLimit)
            {
                Vector3 targetPos = target.position;
                // Raised slightly above the actor's position.
                targetPos.y += 0.05f;
                if (fpObjArr != null)
                {
                    // A slot whose object was destroyed by UpdateDelete compares equal to null
                    // under Unity's object equality, so it is created again here from the
                    // template.
                    if (fpObjArr[curIdx] == null)
                    {
                        GameObject go = GameObject.Instantiate(fpObj);
                        go.SetActive(true);
                        fpObjArr[curIdx] = go;
                    }
                    else if (fpObjArr[curIdx].name != fpObj.name)
                    {
                        GameObject.DestroyImmediate(fpObjArr[curIdx], false);
                        GameObject go = GameObject.Instantiate(fpObj);
                        go.SetActive(true);
                        fpObjArr[curIdx] = go;
                    }


                    // Switching the object off and on around the move re-runs its enable callbacks
                    // at the new spot.
                    fpObjArr[curIdx].SetActive(false);
                    fpObjArr[curIdx].transform.position = targetPos;
                    fpObjArr[curIdx].transform.rotation = target.rotation;
                    fpObjArr[curIdx].SetActive(true);
                }

                // With maxNum 10, the eleventh drop reuses slot 0.
                curIdx++;
                curIdx %= maxNum;

                oldPos = target.position;
            }
        }

        private void UpdateDelete()
        {
            if (isDeleteTrail)
            {
                // The trail countdown only runs after CleanTrail has detached the trail.
                mTrailCurTime += Time.deltaTime;
                if (mTrailCurTime >= mTrailTarTime)
                {
                    mTrailCurTime = 0;
                    isDeleteTrail = false;
                    if (mTrailObj != null)
                    {
                        GameObject.DestroyImmediate(mTrailObj, false);
                    }
                }
            }

            if (isDeleteFP)
            {
                mFPCurTime += Time.deltaTime;
                if (mFPCurTime >= mLifeTime)
                {
                    // mFPCurTime is left as it is here; CleanFP resets it before the next
                    // countdown.
                    mTrailCurTime = 0;
                    isDeleteFP = false;
                    // fpObjArr exists here because Prepare allocates it before any path that sets
                    // isDeleteFP.
                    for (int iCnt = 0; iCnt < maxNum; iCnt++)
                    {
                        if (fpObjArr[iCnt] != null)
                        {
                            GameObject.DestroyImmediate(fpObjArr[iCnt], false);
                        }
                    }
                }
            }
        }

        private void PreparePublic()
        {
            mIsOpen = false;

            mType = -1;
            if (fpObj != null)
            {
                GameObject.DestroyImmediate(fpObj, false);
            }
        }

        private void PrepareTrail()
        {
            if (mTrailObj != null)
            {
                GameObject.DestroyImmediate(mTrailObj, false);
            }
            isDeleteTrail = false;
        }

        /// <summary>
        /// Destroys any placed prints, or allocates the maxNum-slot array on the first call, and
        /// restarts drops at slot 0.
        /// </summary>
        private void PrepareFP()
        {
            if (fpObjArr != null)
            {
                for (int iCnt = 0; iCnt < maxNum; iCnt++)
                {
                    if (fpObjArr[iCnt] != null)
                    {
                        GameObject.DestroyImmediate(fpObjArr[iCnt], false);
                    }
                }
            }
            else
            {
                fpObjArr = new GameObject[maxNum];

                for (int iCnt = 0; iCnt < maxNum; iCnt++)
                {
                    if (fpObjArr[iCnt] != null)
                    {
                        GameObject.DestroyImmediate(fpObjArr[iCnt], false);
                    }
                }
            }

            isDeleteFP = false;
            curIdx = 0;
        }

        /// <summary>
        /// The template becomes the trail. If no trail exists yet, a copy is made and the template
        /// destroyed, leaving fpObj null; an existing trail is reused and the template kept. The
        /// trail is then attached at the target's origin, and any pending trail removal is
        /// cancelled.
        /// </summary>
        private bool InitTrail()
        {
            if (fpObj == null)
            {
                return false;
            }
            mType = 0;

            mIsOpen = true;

            if (mTrailObj == null)
            {
                mTrailObj = GameObject.Instantiate(fpObj);
                mTrailObj.SetActive(true);
                GameObject.DestroyImmediate(fpObj, false);
            }
            mTrailObj.transform.parent = target;
            mTrailObj.transform.localPosition = Vector3.zero;

            isDeleteTrail = false;
            return true;
        }

        private void CleanTrail()
        {
            if (mTrailObj == null)
            {
                return;
            }
            // Detaching leaves the trail in the world where it was; UpdateDelete destroys it after
            // mTrailTarTime seconds.
            mTrailObj.transform.parent = null;

            isDeleteTrail = true;
            mTrailCurTime = 0;
        }

        private bool InitFP()
        {
            if (fpObj == null)
            {
                return false;
            }
            mIsOpen = true;
            mType = 1;


            // Callers check target for null before reaching this. Recording the current position
            // makes the first print appear only after the actor has moved DistanceLimit.
            oldPos = target.position;


            isDeleteFP = false;
            return true;
        }

        private void CleanFP()
        {
            // Only schedules removal of the placed prints; whether new ones are dropped depends on
            // mType.
            isDeleteFP = true;
            mFPCurTime = 0;
        }

        /// <summary>
        /// Starts both effects: the old ones are scheduled for removal, the trail object is
        /// consumed by InitTrail, and the footprint object becomes the hidden template, leaving
        /// mType at 1. The component takes ownership of both passed objects: it reparents them and
        /// later destroys them.
        /// </summary>
        public bool StartFootPrint(GameObject prefabTrail, GameObject prefabFP, float LifeTime = 10)
        {
            if (prefabTrail == null)
            {
                return false;
            }
            if (prefabFP == null)
            {
                return false;
            }
            if (IsFirst)
            {
                IsFirst = false;
                Prepare();
            }
            mType = 2;
            mIsOpen = false;
            mLifeTime = LifeTime;

            // When there is no target, the call fails after the mode and lifetime have already
            // been reset.
            if (target == null)
            {
                return false;
            }
            CleanTrail();
            CleanFP();
            if (fpObj != null)
            {
                GameObject.DestroyImmediate(fpObj, false);
            }

            fpObj = prefabTrail;
            InitTrail();

            if (fpObj != null)
            {
                GameObject.DestroyImmediate(fpObj, false);
            }
            fpObj = prefabFP;


            fpObj.transform.parent = target;
            fpObj.SetActive(false);
            InitFP();

            return true;
        }

        /// <summary>
        /// Type -1 schedules removal of both effects, 0 keeps only the trail and 1 keeps only
        /// footprints; any other value just leaves mode -1 and returns true. The passed object
        /// replaces the template before the target check, so with no target it is parented to null.
        /// </summary>
        public bool StartFootPrint(int Type, GameObject prefab, float LifeTime = 10)
        {
            if (IsFirst)
            {
                IsFirst = false;
                Prepare();
            }
            mType = -1;
            mIsOpen = false;
            mLifeTime = LifeTime;
            if (fpObj != null)
            {
                GameObject.DestroyImmediate(fpObj, false);
            }
            if (prefab != null)
            {
                fpObj = prefab;
                fpObj.transform.parent = target;
                fpObj.SetActive(false);
            }
            if (target == null)
            {
                return false;
            }

            if (Type == -1)
            {
                CleanTrail();
                CleanFP();
            }
            else if (Type == 0)
            {
                CleanFP();
                // InitTrail consumes the template as the trail when none exists yet.
                return InitTrail();
            }
            else if (Type == 1)
            {
                CleanTrail();
                return InitFP();
            }
            return true;
        }


        public void ChangeFPDistanceLimit(float value)
        {
            // Applies from the next drop check in Update.
            DistanceLimit = value;
        }

        public override void OnDestroy()
        {
            // Destroys every owned object immediately, regardless of any removal countdown still
            // running.
            if (fpObj != null)
            {
                GameObject.DestroyImmediate(fpObj, false);
            }
            if (mTrailObj != null)
            {
                GameObject.DestroyImmediate(mTrailObj, false);
            }
            if (fpObjArr != null)
            {
                for (int iCnt = 0; iCnt < maxNum; iCnt++)
                {
                    if (fpObjArr[iCnt] != null)
                    {
                        GameObject.DestroyImmediate(fpObjArr[iCnt], false);
                    }
                }
            }
        }
    }
}
