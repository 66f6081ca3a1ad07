/*
 * Reference-counted caches of generated face textures and face meshes, shared by all callers
 * through a lazily created singleton. A producer first calls RequireTex or RequireMesh: a hit adds
 * a reference and returns the cached object, and a miss returns null. On a miss the producer
 * builds the object and registers it with AddTex or AddMesh, which starts it at one reference.
 * Each user gives its reference back with ReturnTex or ReturnMesh, matched by object reference,
 * and that call is the only point where zero-reference entries are destroyed. Entries match on the
 * player or template name plus the key and colour, or face-type and strength, arrays they were
 * built from.
 */
using FaceMaker;
using MUEngine;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MUEngine.Implement
{
    //缓存化
    internal class GOEActorMakeFaceRefBase
    {
        #region ref
        /// <summary>
        /// Only the pool changes it: one AddRef when an entry is registered, one per cache hit, and
        /// one DecRef per ReturnTex or ReturnMesh.
        /// </summary>
        private int mCnt = 0;
        #endregion
        
        /// <summary>
        /// True once every holder has returned its reference; ClearUnusedTex and ClearUnusedMesh
        /// destroy only entries in this state.
        /// </summary>
        public bool RefZero
        {
            get
            {
                return mCnt == 0;
            }
        }
        public void AddRef()
        {
            mCnt++;
        }
        public void DecRef()
        {
            mCnt--;
        }

    }

    /// <summary>
    /// Cache entry for a recoloured face texture, keyed by player name together with the keys
    /// and colours in order.
    /// </summary>
    internal class GOEActorMakeFaceTexData:GOEActorMakeFaceRefBase
    {
        /// <summary>
        /// Player name, keys and colours are kept only for Compare. The arrays are stored by
        /// reference, so callers must not alter them after registering.
        /// </summary>
        private string mPlayerName = null;
        private FaceMaker.FaceTexDataKey[] mKeys;
        private Color[] mClrs;

        /// <summary>
        /// The cached texture; the entry owns it and destroys it in Destroy.
        /// </summary>
        private Texture2D mTex;

        public Texture2D Tex
        {
            get { return mTex; }
        }

        public GOEActorMakeFaceTexData(
            FaceMaker.FaceTexData tex_dat,
            FaceMaker.FaceTexDataKey[] keys, 
            Color[] clrs, 
            Texture2D tex
            )
        {
            mPlayerName = tex_dat.PlayerName;
            mKeys = keys;
            mClrs = clrs;
            mTex = tex;
        }

        /// <summary>
        /// Called by the pool only for entries whose count is zero. It destroys the texture at once
        /// rather than at end of frame, and clears the field so a second call does nothing.
        /// </summary>
        public void Destroy()
        {
            if(null != mTex)
            {
                MonoBehaviour.DestroyImmediate(mTex);
                mTex = null;
            }
        }

        /// <summary>
        /// Compares keys and colours position by position, so each key stays paired with its
        /// colour and repeated entries are counted.
        /// </summary>
        public bool Compare(
            FaceMaker.FaceTexData tex_dat,
            FaceMaker.FaceTexDataKey[] keys,
            Color[] clrs
            )
        {
            // A mismatch in either length or in the player name rejects before any element is
            // read, which also keeps both loops inside both arrays.
            if(mKeys.Length != keys.Length
                || clrs.Length != mClrs.Length
                || mPlayerName != tex_dat.PlayerName
                )
            {
                return false;
            }

            for (int idx = 0; idx < keys.Length; idx++)
            {
                // Example: stored keys (type 1, id 3),(type 2, id 0) do not match the same two
                // keys given in swapped order.
                bool found_key = mKeys[idx].id == keys[idx].id && mKeys[idx].type == keys[idx].type;

                if(false == found_key)
                {
                    return false;
                }
            }

            for (int idx = 0; idx < clrs.Length; idx++)
            {
                bool found_color = mClrs[idx] == clrs[idx];

                if(false == found_color)
                {
                    return false;
                }
            }

            return true;
        }
    }

    internal class GOEActorMakeFaceMeshData : GOEActorMakeFaceRefBase
    {
        /// <summary>
        /// Template name, face types and strengths are kept for Compare; the arrays are held by
        /// reference.
        /// </summary>
        private string mTplName = null;
        private Mesh mMesh = null;

        private FaceType[] mFaceTypes = null;
        private float[] mStrs = null;

        public Mesh MeshDat
        {
            get { return mMesh; }
        }

        public GOEActorMakeFaceMeshData(string tpl_name, FaceType[] face_types,float[] strs,Mesh mesh)
        {
            mMesh = mesh;
            mTplName = tpl_name;

            mFaceTypes = face_types;
            mStrs = strs;
        }

        /// <summary>
        /// Unlike the texture entry, the mesh is destroyed with Destroy, which Unity carries out at
        /// the end of the current frame.
        /// </summary>
        public void Destroy()
        {
            if(null != mMesh)
            {
                MonoBehaviour.Destroy(mMesh);
                mMesh = null;
            }
        }

        /// <summary>
        /// A query whose arrays differ in length from this entry's does not match. Strengths must
        /// match exactly as floats.
        /// </summary>
        public bool Compare(
            string tpl_name,
            FaceType[] face_types,
            float[] strs
            )
        {
            // The query template name must be non-null, since Equals is called on it.
            if (false == tpl_name.Equals(mTplName)
                || face_types.Length != mFaceTypes.Length
                || strs.Length != mStrs.Length)
            {
                return false;
            }

            // Each query pair only has to appear somewhere in the stored arrays, so order does not
            // matter: stored (A, 0.5),(B, 0.2) matches a query of (B, 0.2),(A, 0.5).
            for (int idx = 0; idx < mFaceTypes.Length; idx++)
            {
                FaceType ft = face_types[idx];
                float str = strs[idx];

                bool bexist = IsFaceTypeStrExist(ft,str);

                if (false == bexist)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Linear search for a stored position whose type and strength both equal the given pair;
        /// null stored arrays count as no match.
        /// </summary>
        private bool IsFaceTypeStrExist(FaceType face_type,float str)
        {
            if(null == mFaceTypes 
                || null == mStrs)
            {
                return false;
            }

            for (int idx = 0; idx < mFaceTypes.Length; idx++)
            {
                FaceType ft = mFaceTypes[idx];
                float sr = mStrs[idx];

                if (ft == face_type && sr == str)
                {
                    return true;
                }
            }

            return false;
        }
    }

    internal class GOEActorMakeFaceDataPool
    {
        /// <summary>
        /// Created on first access to Instance and never cleared by this class.
        /// </summary>
        private static GOEActorMakeFaceDataPool sInstance = null;
        public static GOEActorMakeFaceDataPool Instance
        {
            get
            {
                if (null == sInstance)
                {
                    sInstance = new GOEActorMakeFaceDataPool();
                }
                return sInstance;
            }
        }
        /// <summary>
        /// Cleanup threshold, not a hard cap. Lists may exceed it while entries are referenced, and
        /// zero-reference entries are kept while a list holds two or fewer.
        /// </summary>
        private int mMaxCnt = 2;

        /// <summary>
        /// Searched linearly in insertion order, so the first matching entry wins.
        /// </summary>
        private List<GOEActorMakeFaceTexData> mMakeFaceTexDatList = new List<GOEActorMakeFaceTexData>();
        private List<GOEActorMakeFaceMeshData> mMakeFaceMeshDataList = new List<GOEActorMakeFaceMeshData>();

        public Texture2D AddTex(
            FaceMaker.FaceTexData tex_dat,
            FaceMaker.FaceTexDataKey[] keys,
            Color[] clrs,
            Texture2D tex
            )
        {
            // No search for an existing match happens here; ChangeFace calls RequireTex first and
            // adds only on a miss. The single reference belongs to the caller, and the texture it
            // was given is returned.
            GOEActorMakeFaceTexData ftexdat = new GOEActorMakeFaceTexData(tex_dat, keys, clrs, tex);
            ftexdat.AddRef();

            mMakeFaceTexDatList.Add(ftexdat);

            return ftexdat.Tex;
        }

        public Texture2D RequireTex(
            FaceMaker.FaceTexData tex_dat,
            FaceMaker.FaceTexDataKey[] keys,
            Color[] clrs
            )
        {
            // A hit adds a reference that the caller must later give back through ReturnTex; a
            // miss returns null and leaves all counts unchanged.
            for (int idx = 0; idx < mMakeFaceTexDatList.Count; idx++)
            {
                GOEActorMakeFaceTexData ftexdat = mMakeFaceTexDatList[idx];

                bool bcomr = ftexdat.Compare(
                    tex_dat,
                    keys,
                    clrs
                    );

                if (true == bcomr)
                {
                    ftexdat.AddRef();
                    return ftexdat.Tex;
                }
            }

            return null;
        }

        public void ReturnTex(Texture2D tex)
        {
            // Only the first entry holding this exact texture is decremented. A texture the pool
            // does not know changes no count, but cleanup still runs.
            for (int idx = 0; idx < mMakeFaceTexDatList.Count; idx++)
            {
                GOEActorMakeFaceTexData ftexdat = mMakeFaceTexDatList[idx];

                if(ftexdat.Tex == tex)
                {
                    ftexdat.DecRef();
                    break;
                }
            }

            // Example with three textures, one at zero references: the count 3 exceeds 2, so that
            // entry is destroyed and removed, leaving 2.
            ClearUnusedTex();
        }

        public Mesh AddMesh(
            string tpl_name,
            FaceType[] face_types,
            float[] strs,
            Mesh mesh
            )
        {
            // Same contract as AddTex: no lookup, one reference for the caller, and the given mesh
            // is returned.
            GOEActorMakeFaceMeshData fmeshdat = new GOEActorMakeFaceMeshData(tpl_name, face_types, strs, mesh);
            fmeshdat.AddRef();

            mMakeFaceMeshDataList.Add(fmeshdat);

            return fmeshdat.MeshDat;
        }

        public Mesh RequireMesh(
            string tpl_name,
            FaceType[] face_types,
            float[] strs
            )
        {
            // Same search as RequireTex, using the order-independent mesh Compare.
            for (int idx = 0; idx < mMakeFaceMeshDataList.Count; idx++)
            {
                GOEActorMakeFaceMeshData fmeshdat = mMakeFaceMeshDataList[idx];

                bool bcomr = fmeshdat.Compare(
                    tpl_name,
                    face_types,
                    strs
                    );

                if (true == bcomr)
                {
                    fmeshdat.AddRef();
                    return fmeshdat.MeshDat;
                }
            }

            return null;
        }

        public void ReturnMesh(Mesh mesh)
        {
            // Mirrors ReturnTex: the first entry with this exact mesh loses one reference, then
            // cleanup runs.
            for (int idx = 0; idx < mMakeFaceMeshDataList.Count; idx++)
            {
                GOEActorMakeFaceMeshData fmeshdat = mMakeFaceMeshDataList[idx];

                if (fmeshdat.MeshDat == mesh)
                {
                    fmeshdat.DecRef();
                    break;
                }
            }

            ClearUnusedMesh();
        }

        private void ClearUnusedTex()
        {
            // At two or fewer entries, unused ones stay cached so a later request with the same
            // inputs can reuse them.
            if(mMakeFaceTexDatList.Count <= mMaxCnt)
            {
                return;
            }

            // Above the threshold, every zero-reference entry is removed, not just enough to get
            // back to two.
            for (int idx = 0; idx < mMakeFaceTexDatList.Count; idx++)
            {
                GOEActorMakeFaceTexData fmeshdat = mMakeFaceTexDatList[idx];

                if (fmeshdat.RefZero)
                {
                    fmeshdat.Destroy();
                    mMakeFaceTexDatList.RemoveAt(idx);
                    // Step back after RemoveAt, because the next entry has shifted into this
                    // index.
                    idx--;
                }
            }
        }
        private void ClearUnusedMesh()
        {
            // Same threshold rule as ClearUnusedTex.
            if(mMakeFaceMeshDataList.Count <= mMaxCnt)
            {
                return;
            }

            for (int idx = 0; idx < mMakeFaceMeshDataList.Count; idx++)
            {
                GOEActorMakeFaceMeshData fmeshdat = mMakeFaceMeshDataList[idx];

                if (fmeshdat.RefZero)
                {
                    fmeshdat.Destroy();
                    mMakeFaceMeshDataList.RemoveAt(idx);
                    idx--;
                }
            }
        }

    }

}
