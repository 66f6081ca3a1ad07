/*
 * Sets up the actor's LODGroup with three levels whose screen-relative transition heights are 0.8,
 * 0.13 and 0.07. InitLOD creates the level array, UpdateLOD puts renderers into one level, and
 * ApplyLOD pushes the array to the group; nothing reaches the group until ApplyLOD. ReleaseLOD
 * empties every level on the group and drops the array. After that, IsLodValid is false and
 * UpdateLOD does nothing.
 */
using UnityEngine;
using MUEngine;
using MUEngineUI;
using MUEngine.Implement;

namespace MUEngine.Implement
{
    class GOEActorMeshLodLogic 
    {
        private MUEngine.MUActorEntity mEntity;
        private LODGroup mLodGroup;
        private LOD[] mLods;

        /// <summary>
        /// Indexed by LOD level.
        /// </summary>
        static float[] LODHeightArr = new float[] { 0.8f, 0.13f, 0.07f };

        public bool IsLodValid { get { return mLods != null; } }
        public GOEActorMeshLodLogic(MUEngine.MUActorEntity entity)
        {
            mEntity = entity;
        }

        public void InitLOD()
        {
            if (mEntity.GameObject == null)
            {
                return;
            }
            mLodGroup = mEntity.GameObject.GetComponent<LODGroup>();
            if (mLodGroup != null)
            {
                mLods = new LOD[3];
                // The returned array isn't used; mLods starts from default entries with no
                // renderers.
                mLodGroup.GetLODs();
                for (int lod = 0; lod < mLodGroup.lodCount; ++lod)
                {
                    // LOD is a struct, so indexing the array element edits it in place.
                    mLods[lod].screenRelativeTransitionHeight = LODHeightArr[lod];
                }
            }
        }


        public void ReleaseLOD()
        {
            Renderer[] rs = new Renderer[0];        // 加这个是为了清除LODGroup的SetLODs方法中出现的mActiveLod没有释放tmpRenderers
            if (mLodGroup != null && mLods != null)
            {
                for (int i = 0; i < mLods.Length; i++)
                {
                    mLods[i].renderers = rs;
                }
                mLodGroup.SetLODs(mLods);
            }
            mLods = null;
        }

        public void ForceLOD(int lod)
        {
            if (mLodGroup != null)
            {
                mLodGroup.ForceLOD(lod);
            }
        }

        public void UpdateLOD(Renderer[] renders, GOEActorElemLodLevel lod_lvl)
        {
            if (mLods == null)
            {
                return;
            }
            // Levels beyond the three entries are ignored.
            if ((int)lod_lvl >= mLods.Length)
            {
                return;
            }
            mLods[(int)lod_lvl].renderers = renders ;
        }


        public void ApplyLOD()
        {
            if (mLodGroup != null)
            {
                mLodGroup.SetLODs(mLods);
                // Gives the group a local size of 2 for its screen-height measure before the
                // bounds are recomputed.
                mLodGroup.size = 2;
                mLodGroup.RecalculateBounds();
            }
        }
    }
}
