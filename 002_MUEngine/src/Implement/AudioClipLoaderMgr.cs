/*
 * Tracks AudioClipLoaders per GameObject and periodically disposes of those that have stopped
 * working. GetOrCreateClipLoader always builds a fresh loader and appends it to the object's list,
 * creating the list on first use. Update accumulates real-time delta and, every AutoClearInterval
 * seconds, runs ClearCache. ClearCache calls Clear on each loader whose IsWorking is false,
 * removes it, and then drops GameObject keys whose lists end up with no remaining entries.
 * GetClipLoader finds the loader that owns a given AudioSource.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MUEngine.Implement
{
    public class AudioClipLoaderMgr
    {
        /// <summary>
        /// Seconds of real time between automatic ClearCache runs.
        /// </summary>
        private const float AutoClearInterval = 5f;

        private Dictionary<GameObject,List<AudioClipLoader>> mLoaderMap = new Dictionary<GameObject, List<AudioClipLoader>> ();
        //为了不影响字典已有元素，所以需要额外的容器保存后期需清理的元素。
        private List<GameObject> needClear = new List<GameObject>();

        /// <summary>
        /// Time accumulated by Update since the last cache sweep.
        /// </summary>
        private float checkTime = 0;

        public AudioClipLoader GetOrCreateClipLoader(GameObject gameObject,string resName)
        {
            List<AudioClipLoader> loaderList = null;
            // Both branches create a new loader; existing loaders are never reused, so each call
            // adds another AudioSource to the object.
            if (mLoaderMap.TryGetValue (gameObject, out loaderList)) 
            {
                AudioClipLoader loader = new AudioClipLoader ();
                loader.Awake (gameObject,resName);
                loaderList.Add (loader);
                mLoaderMap [gameObject] = loaderList;
                return loader;
            } 
            else
            {
                AudioClipLoader loader = new AudioClipLoader ();
                loader.Awake(gameObject,resName);

                if(loaderList == null)
                {
                    loaderList = new List<AudioClipLoader>();
                }
                loaderList.Add(loader);
                mLoaderMap.Add(gameObject,loaderList);
                return loader;
            }
        }
            
        /// <summary>
        /// Gets the clip loader.
        /// </summary>
        /// <returns>The clip loader.</returns>
        /// <param name="source">the audio source the loader owns</param>
        public AudioClipLoader GetClipLoader(AudioSource source)
        {
            // Linear scan over every list; returns the first match, or null when no loader holds
            // this source.
            foreach(KeyValuePair<GameObject,List<AudioClipLoader> > pair in mLoaderMap)
            {
                var loaderList = pair.Value;
                for(int i=0;i<loaderList.Count;i++)
                {
                    var item = loaderList[i];
                    if(item == null)
                        continue;

                    if(item.AudioSource == source)
                    {
                        return item;
                    }
                }
            }
         
            return null;
        }

        public void Update()
        {
            checkTime += MURoot.RealTime.DeltaTime;
            if(checkTime >= AutoClearInterval)
            {
                ClearCache();
                // Reset to zero rather than reduced by the interval, so overshoot is dropped: 5.03
                // becomes 0, not 0.03.
                checkTime = 0;
            }
        }

        public void ClearCache()
        {
            // With no entries, the sweep and the pending-key buffer are skipped.
            if (mLoaderMap.Count == 0)
                return;

            needClear.Clear ();

            foreach (KeyValuePair<GameObject,List<AudioClipLoader>> pair in mLoaderMap)
            {
                var loaderList = pair.Value;
                // The key survives if any entry is kept; a null entry takes the else branch and
                // also keeps it. For example, [working, stopped] loses the stopped loader but
                // keeps the key.
                bool needRemoveKey = true;
                // Iterating backwards keeps RemoveAt from shifting entries that have not been
                // visited yet.
                for(int i=loaderList.Count-1;i>=0;i--)
                {
                    var loader = loaderList[i];

                    if(loader != null && loader.IsWorking == false)
                    {
                        //clear
                        loader.Clear();
                        loaderList.RemoveAt(i);
                    }
                    else
                    {
                        needRemoveKey = false;
                    }
                }


                if(needRemoveKey)
                {
                    needClear.Add(pair.Key);
                }
            }


            for(int i=0;i<needClear.Count;i++)
            {
                mLoaderMap.Remove(needClear[i]);
            }
        }


    }
}
