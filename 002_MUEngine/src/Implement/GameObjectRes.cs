using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// A resource whose GameObject is loaded from the resource manager by its resource name
    /// (an empty GameObject when it has none). OnLoadRes then onLoadPost run once it exists;
    /// DestoryObject gives it back.
    /// </summary>
    public class GameObjectRes : ObjectRes
    {
        private GameObject mGameObject;
        private string mResName = string.Empty;
        private LoadPriority mPriority = LoadPriority.EMiddle;
        protected ResStatus mResStatus = ResStatus.None;
        // bumped on every Load and destroy so a stale load callback is recognised
        private int mLoadVersion = 0;
        private bool mFromResMgr = false;
        // the name the shown GameObject was loaded under (Name may already name the next one)
        private string mLoadedName;

        public GameObject GameObject
        {
            get { return mGameObject; }
        }

        public Transform Transform
        {
            get { return mGameObject != null ? mGameObject.transform : null; }
        }

        /// <summary>
        /// The resource name: the element loader sets it and reloads to change a part, and
        /// attachments are found by it.
        /// </summary>
        public string Name
        {
            get { return mResName; }
            set { mResName = value; }
        }

        public string ResName
        {
            get { return mResName; }
            set { mResName = value; }
        }

        public LoadPriority Priority
        {
            get { return mPriority; }
            set { mPriority = value; }
        }

        public ResStatus ResStatus
        {
            get { return mResStatus; }
        }

        public bool BGameObj
        {
            get { return mGameObject != null; }
        }

        public void Load()
        {
            mLoadVersion++;
            if (string.IsNullOrEmpty(mResName))
            {
                mFromResMgr = false;
                SetGameObject(new GameObject("Entity"), mResName);
                return;
            }
            mResStatus = ResStatus.Loading;
            int version = mLoadVersion;
            MURoot.ResMgr.GetAsset(mResName, (name, obj) => OnLoadAsset(version, name, obj), mPriority);
        }

        public void Reload()
        {
            DestoryObject();
            Load();
        }

        private void OnLoadAsset(int version, string name, Object obj)
        {
            GameObject go = obj as GameObject;
            if (version != mLoadVersion || LifeOver)
            {
                // destroyed (or reloaded) while loading
                if (obj != null)
                {
                    MURoot.ResMgr.ReleaseAsset(name, obj);
                }
                if (LifeOver)
                {
                    mResStatus = ResStatus.ASYNC_DESTROYED;
                }
                return;
            }
            if (go == null)
            {
                MUEngine.Implement.Logger.GetFile(LogFile.Resource).LogError("entity resource is not a GameObject : " + name);
                mResStatus = ResStatus.None;
                return;
            }
            mFromResMgr = true;
            SetGameObject(go, name);
        }

        private void SetGameObject(GameObject go, string name)
        {
            mGameObject = go;
            mLoadedName = name;
            mResStatus = ResStatus.Finished;
            OnLoadRes(name);
            onLoadPost();
        }

        protected virtual void OnLoadRes(string name)
        {
        }

        protected virtual void onLoadPost()
        {
        }

        protected virtual void DestoryObject()
        {
            mLoadVersion++;
            if (mResStatus == ResStatus.Loading)
            {
                mResStatus = ResStatus.ASYNC_DESTROYED;
            }
            else
            {
                mResStatus = ResStatus.None;
            }
            if (mGameObject != null)
            {
                GameObject go = mGameObject;
                mGameObject = null;
                if (mFromResMgr)
                {
                    MURoot.ResMgr.ReleaseAsset(mLoadedName, go);
                }
                else
                {
                    Object.Destroy(go);
                }
            }
        }

        public override void Destroy()
        {
            DestoryObject();
            base.Destroy();
        }
    }
}
