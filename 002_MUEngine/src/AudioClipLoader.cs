/*
 * Attaches an AudioSource to a GameObject, requests an audio asset by name from MURoot.ResMgr, and
 * assigns the loaded clip to that source when the request completes. Awake must run before
 * LoadSound, which does nothing until both a resource name and a source exist. The loaded object
 * is kept so ReleaseAssert or Clear can hand it back to the resource manager. Setting IsWorking to
 * false marks the loader for disposal by AudioClipLoaderMgr.
 */
using UnityEngine;
using System;
using MUEngine;
using MUEngine.Implement;

public class AudioClipLoader
{
    private string mResName = string.Empty;
    public string ResName
    {
        get{ return mResName; } 
        set{ mResName = value;}
    }

    private AudioSource mAudioSource;
    public AudioSource AudioSource
    {
        get{return mAudioSource;}
        set{mAudioSource = value;}
    }

    private bool mIsWorking = true;
    public bool IsWorking
    {
        get{return mIsWorking;}
        set{
            mIsWorking = value;
            // Turning the flag off also stops playback; the bool cast uses Unity's object test, so
            // a destroyed source is skipped.
            if(!mIsWorking && (bool)mAudioSource)
            {
                mAudioSource.Stop();
            }
        }
    }

    private bool mAlive = true;
    public bool Alive 
    {
        get{return mAlive;}
        set{mAlive = value;}
    }

    private UnityEngine.Object Obj; // AudioClip
    private GameObject mGameObject;

    public void Awake(GameObject gameObject,string resName)
    {
        // Only the first call has effect; later calls keep the original GameObject and resource
        // name.
        if(mAudioSource == null)
        {
            mAudioSource = gameObject.AddComponent<AudioSource>();
            mGameObject = gameObject;
            mResName = resName;
        }
    }

    public void LoadSound()
    {
        LoadSound(null);
    }
    public void LoadSound(Action LoadFinishCallback)
    {
        if(String.IsNullOrEmpty(mResName) || mAudioSource == null)
        {
            return;
        }

        // With no callback, OnLoadSound is passed directly instead of through a wrapper lambda.
        if(LoadFinishCallback == null)
        {
            MURoot.ResMgr.GetAsset(mResName,OnLoadSound,LoadPriority.EMiddle);
            return;
        }
        
        MURoot.ResMgr.GetAsset(mResName,(name,clip)=>{
            OnLoadSound(name, clip);
            if(LoadFinishCallback != null)
            {
                LoadFinishCallback();
            }
        },LoadPriority.EMiddle);

    }
        
    public void OnLoadSound(string name, UnityEngine.Object clip)
    {
        if(!mAudioSource)
            return;

        // A load that finishes after the loader was stopped leaves the source untouched.
        if(!IsWorking)
            return;

        mAudioSource.clip = clip as AudioClip;

        // Non-spatialized sources are made fully 2D (blend 0); spatialized ones are made fully 3D
        // with zero spread.
        if(!mAudioSource.spatialize)
        {
            mAudioSource.spatialBlend = 0;
        }
        else
        {
            mAudioSource.spatialBlend = 1.0f;
            mAudioSource.spread = 0f;
            mAudioSource.spatialBlend = 1.0f;
        }

        // Auto-plays only for playOnAwake sources on an active object with a non-null clip.
        if(mAudioSource.playOnAwake && mGameObject.activeSelf && clip != null)
        {
            mAudioSource.Play();
            mIsWorking = true;
        }

        // Kept so the same object is passed back to ReleaseAsset later.
        Obj = clip;
    }

    /// <summary>
    /// Does nothing if no asset was loaded; otherwise it also marks the loader not working, so the
    /// next ClearCache disposes it.
    /// </summary>
    public void ReleaseAssert()
    {
        if(Obj != null)
        {
            MURoot.ResMgr.ReleaseAsset(mResName,Obj);
            Obj = null;
            mIsWorking = false;
        }
    }

    public void Clear()
   {
       // Removes the AudioSource component itself, not just the clip.
       mAlive = false;
       if(Obj != null)
       {
           MURoot.ResMgr.ReleaseAsset(mResName,Obj);
       }
       if(mAudioSource != null)
       {
           UnityEngine.Object.Destroy(mAudioSource);
       }
   }     
}
