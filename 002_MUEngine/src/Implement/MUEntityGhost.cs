/*
 * Produces fading afterimages of an entity. Begin sets a total duration, a spawn interval and a
 * fade time for each copy. While time remains, Update copies every skinned mesh, baked in its
 * current pose, and every non-shadow mesh child at each interval; when the duration runs out it
 * fires the optional callback and marks the component over. Each Ghost owns one hidden copy whose
 * shader is swapped for an alpha-blend effect; its _AlphaFactor falls linearly toward 0, after
 * which the Ghost destroys its object, material and baked mesh.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MUEngine.Implement
{
    internal class MUEntityGhost : MUEntityComponent
    {
        /// <summary>
        /// Captured on the first Start; ReGetMeshFilter reads them again from the current
        /// hierarchy.
        /// </summary>
        private MeshFilter[] mMeshFilters;
        private SkinnedMeshRenderer[] mSkinnedMeshRenderers;
        private List<Ghost> mGhostList;

        private float mIntervalTime;//多久出现下一个虚影
        private float mFadeOutTime;//虚影出现后消失的时间

        /// <summary>
        /// Countdown to the next spawn; it starts at the full interval, so the first copies appear
        /// one interval after Begin.
        /// </summary>
        private float mNowIntervalTime;

        /// <summary>
        /// Remaining spawning time; spawning happens only while it is above 0.
        /// </summary>
        private float mTotalTime;
        private bool mInit = false;

        private System.Action mCallback;

        /// <summary>
        /// The mInit guard creates the list and captures the meshes only once until OnDestroy
        /// resets it, while LifeOver is cleared on every Begin.
        /// </summary>
        public override void Start()
        {
            base.Start();
            if (!mInit)
            {
                mInit = true;
                ReGetMeshFilter();
                mGhostList = new List<Ghost>();
            }
            LifeOver = false;
        }

        public void ReGetMeshFilter()
        {
            mMeshFilters = this.Entity.GameObject.GetComponentsInChildren<MeshFilter>();
            mSkinnedMeshRenderers = this.Entity.GameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        }

        private void CreateGhost()
        {
            for (int i = 0; mSkinnedMeshRenderers != null && i < mSkinnedMeshRenderers.Length; i++)
            {
                // BakeMesh freezes the skinned mesh in its current pose; the new mesh is handed to
                // the Ghost so it is destroyed together with it.
                Mesh m = new Mesh();
                mSkinnedMeshRenderers[i].BakeMesh(m);


                GameObject go = new GameObject();

                MeshFilter filter = go.AddComponent<MeshFilter>();
                filter.mesh = m;

                MeshRenderer mr = go.AddComponent<MeshRenderer>();


                mr.material = mSkinnedMeshRenderers[i].material;

                Ghost ghost = new Ghost(go, mSkinnedMeshRenderers[i].transform.position,
                    mSkinnedMeshRenderers[i].transform.rotation, mFadeOutTime);
                ghost.BakedMesh = m;
                mGhostList.Add(ghost);

            }

            for (int i = 0; mMeshFilters != null && i < mMeshFilters.Length; i++)
            {
                // Meshes on the fake-shadow layer are never copied.
                if (mMeshFilters[i].gameObject.layer == RenderLayerDef.RL_FAKE_SHADOW)
                {
                    continue;
                }
                // Clones the whole child object, with its components and children, placed at the
                // source's world pose.
                GameObject go = GameObject.Instantiate(mMeshFilters[i].gameObject);

                Ghost ghost = new Ghost(go, mMeshFilters[i].transform.position,
                        mMeshFilters[i].transform.rotation, mFadeOutTime);
                mGhostList.Add(ghost);
            }
        }

        public override void Update()
        {
            base.Update();
            if (mTotalTime > 0)
            {
                // Example: total 0.5, interval 0.1 gives about five spawn rounds, each making one
                // copy per renderer. A spawn can happen in the same frame the duration runs out,
                // because spawning is checked first.
                mNowIntervalTime -= Time.deltaTime;

                if (mNowIntervalTime <= 0)
                {
                    // Resetting to the full interval drops any overshoot, so at most one round is
                    // spawned per frame.
                    mNowIntervalTime = mIntervalTime;

                    CreateGhost();
                }

                mTotalTime -= Time.deltaTime;
                if (mTotalTime <= 0)
                {
                    mTotalTime = 0;
                    mNowIntervalTime = 0;

                    // Runs once, because zeroing mTotalTime keeps this block from running again
                    // until the next Begin.
                    if (mCallback != null)
                    {
                        mCallback();
                    }

                    LifeOver = true;
                }
            }

            // Walks backwards so RemoveAt does not skip entries. A ghost that destroys itself
            // during its Update is removed on the following frame.
            for (int i = mGhostList.Count - 1; i >= 0; i--)
            {
                Ghost ghost = mGhostList[i];
                if (!ghost.Alive)
                {
                    mGhostList.RemoveAt(i);
                }
                else
                {
                    ghost.Update();
                }
            }

        }

        /// <summary>
        /// 设置幻影参数，开始输出幻影
        /// </summary>
        /// <param name="totalTime">持续时间</param>
        /// <param name="intervalTime">间隔时间</param>
        /// <param name="fadeoutTime">每个幻影的生存周期</param>
        internal void Begin(float totalTime, float intervalTime, float fadeoutTime, System.Action callback = null)
        {
            mTotalTime = totalTime;
            mNowIntervalTime = intervalTime;
            mIntervalTime = intervalTime;
            mFadeOutTime = fadeoutTime;
            mCallback = callback;
            Start();
        }

        internal void ForceEnd()
        {
            // Stops spawning without calling the callback; ghosts already made keep fading out.
            mTotalTime = 0;
            mNowIntervalTime = 0;
            LifeOver = true;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Destroys every remaining ghost at once; clearing mInit makes the next Start capture
            // the meshes and build the list again.
            for (int i = mGhostList.Count - 1; i >= 0; i--)
            {
                Ghost ghost = mGhostList[i];
                ghost.Destory();
            }
            mGhostList.Clear();
            mMeshFilters = null;
            mSkinnedMeshRenderers = null;

            mInit = false;
        }
    }

    /// <summary>
    /// One fading copy; its lifetime counts down with Time.deltaTime, and it frees its object,
    /// material and baked mesh when the countdown ends or Destory is called.
    /// </summary>
    internal class Ghost
    {
        private GameObject mGameObject;
        private float mLifeTime;
        private float mNowLifeTime;

        private Material materail;

        internal Mesh BakedMesh;

        //是否存在
        public bool Alive { get { return mNowLifeTime > 0; } }

        internal Ghost(GameObject obj, Vector3 vPos, Quaternion qRot, float fLifeTime)
        {
            mGameObject = obj;
            // Keeps the copies out of the hierarchy view.
            obj.hideFlags = HideFlags.HideInHierarchy;
            obj.transform.position = vPos;
            obj.transform.rotation = qRot;
            mLifeTime = fLifeTime;
            mNowLifeTime = fLifeTime;
            MeshRenderer mr = obj.GetComponent<MeshRenderer>();
            if (mr != null)
            {
                //取材质实例 + shader替换为Effect/AlphaBlend
                materail = mr.material;
                materail.shader = Shader.Find("GOE/Effect/AlphaBlend");
            }
        }

        internal void Update()
        {
            if (mNowLifeTime > 0)
            {
                mNowLifeTime -= Time.deltaTime;

                

                if (materail)
                {

                    // Remaining lifetime as a fraction of the total: with a 0.5 s lifetime and 0.2
                    // s elapsed it is 0.6.
                    materail.SetFloat("_AlphaFactor", mNowLifeTime / mLifeTime);
                }
                if (mNowLifeTime <= 0)
                {
                    Destory();
                }
            }
        }

        /// <summary>
        /// Safe to call repeatedly thanks to the null checks; zeroing mNowLifeTime makes Alive
        /// false, so the owner drops it from its list.
        /// </summary>
        internal void Destory()
        {
            if (mGameObject != null)
            {
                GameObject.DestroyImmediate(mGameObject);
            }
            if (materail != null)
            {
                GameObject.DestroyImmediate(materail);
            }
            materail = null;
            if (BakedMesh != null)
            {
                GameObject.DestroyImmediate(BakedMesh);
            }
            BakedMesh = null;
            mGameObject = null;
            mLifeTime = 0;
            mNowLifeTime = 0;
        }
    }

}
