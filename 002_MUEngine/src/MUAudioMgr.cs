/*
 * Tracks every sound the engine adds in one list of AudioSource records and drives them each
 * frame. AddSoundWithCallback takes a source from the clip loader of the parent object, or of a
 * shared listener object, sets its target volume from the mute flag, the BGM or effect switch and
 * volume, and the EngineDelegate maximums, then loads the clip. Update moves the listener with the
 * main camera, advances fades on the AudioInfo records, and removes sounds whose source is gone or
 * that have played to their end unless they are kept. Setting any switch or volume recomputes the
 * target of all current sounds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MUEngine
{
    /// <summary>
    /// The engine's sounds: each sound is an AudioSource with its clip loaded through the
    /// AudioClipLoaderMgr; volumes come from the type's switch and volume (EngineDelegate
    /// maximums), sounds fade in, and those not kept are removed when they end.
    /// </summary>
    public class MUAudioMgr : IMUAudioMgr
    {
        /// <summary>
        /// Per-sound state beside AudioInfo; only a started, unpaused sound without
        /// DontDestroyAfterPlay is removed when its source stops playing.
        /// </summary>
        private class Sound
        {
            public AudioInfo Info;
            public bool DontDestroyAfterPlay;
            public bool Paused;
            public bool Started;
            public Action Callback;
        }

        private readonly List<Sound> mSounds = new List<Sound>();
        /// <summary>
        /// Reference count per shared effect name; an entry exists only while its count is above
        /// zero.
        /// </summary>
        private readonly Dictionary<string, int> mSameEffectNames = new Dictionary<string, int>();
        private GameObject mListenerObj3d;
        private GameObject mSpaceAudioRoot;
        /// <summary>
        /// When true, Update copies the main camera's position and rotation to the listener object
        /// each frame.
        /// </summary>
        private bool mListenerFollowCamera = true;

        private bool mIsMute = false;
        private bool mSwitchEffect = true;
        private bool mSwitchBgm = true;
        private float mEffectVolume = 1f;
        private float mBgmVolume = 1f;

        #region switches and volumes
        public bool IsMute
        {
            get { return mIsMute; }
            set
            {
                mIsMute = value;
                ApplyVolumes();
            }
        }

        public bool SwitchEffect
        {
            get { return mSwitchEffect; }
            set
            {
                mSwitchEffect = value;
                ApplyVolumes();
            }
        }

        public bool SwitchBgm
        {
            get { return mSwitchBgm; }
            set
            {
                mSwitchBgm = value;
                ApplyVolumes();
            }
        }

        public float EffectVolume
        {
            get { return mEffectVolume; }
            set
            {
                mEffectVolume = Mathf.Clamp01(value);
                ApplyVolumes();
            }
        }

        public float BgmVolume
        {
            get { return mBgmVolume; }
            set
            {
                mBgmVolume = Mathf.Clamp01(value);
                ApplyVolumes();
            }
        }

        public int CurAudioNum
        {
            get { return mSounds.Count; }
        }

        public void SetAllSilenceSwitch(bool b)
        {
            IsMute = b;
        }

        /// <summary>
        /// Mute overrides everything. BGM uses its own switch and volume, and every other type uses
        /// the effect ones; effect volume 0.5 with MaxSoundVolume 0.8 gives 0.4.
        /// </summary>
        public float GetVolumeByType(AudioType type)
        {
            if (mIsMute)
            {
                return 0f;
            }
            if (type == AudioType.AUDIO_TYPE_BGM)
            {
                return mSwitchBgm ? mBgmVolume * EngineDelegate.MaxBGMVolume : 0f;
            }
            return mSwitchEffect ? mEffectVolume * EngineDelegate.MaxSoundVolume : 0f;
        }

        /// <summary>
        /// Sounds not in a fade (timeLeft below 0) take the new target at once through
        /// FinishFadeIn; a sound still fading is left to its fade.
        /// </summary>
        private void ApplyVolumes()
        {
            for (int i = 0; i < mSounds.Count; i++)
            {
                AudioInfo info = mSounds[i].Info;
                info.maxVolume = GetVolumeByType(info.type);
                if (info.audioSource != null && info.timeLeft < 0f)
                {
                    info.FinishFadeIn();
                }
            }
        }
        #endregion

        #region adding
        public AudioSource AddSound(string name, GameObject parent, bool playAfterAdd = false, bool is3D = true, AudioType a = AudioType.AudioType_Max, bool isForceAdd = false, bool dontDestroyAfterPlay = false)
        {
            return AddSoundWithCallback(name, parent, playAfterAdd, is3D, a, isForceAdd, dontDestroyAfterPlay, null);
        }

        /// <summary>
        /// Attaches the sound to the shared listener object.
        /// </summary>
        public AudioSource AddMainSound(string name, bool playAfterAdd = false, bool is3D = true, AudioType a = AudioType.AudioType_Max, bool isForceAdd = false, bool dontDestroyAfterPlay = false)
        {
            return AddSoundWithCallback(name, null, playAfterAdd, is3D, a, isForceAdd, dontDestroyAfterPlay, null);
        }

        /// <summary>
        /// A sound on parent (the listener object when null). Unless forced, none is added past the
        /// quality's sound limit. The callback runs once the clip has loaded.
        /// </summary>
        public AudioSource AddSoundWithCallback(string name, GameObject parent, bool playAfterAdd = false, bool is3D = true, AudioType a = AudioType.AudioType_Max, bool isForceAdd = false, bool dontDestroyAfterPlay = false, Action callback = null)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            // The limit counts tracked sounds of all types; unless isForceAdd is set, no sound is
            // added once it is reached and null is returned.
            if (!isForceAdd && mSounds.Count >= MUQualityConfig.MaxAudioNum)
            {
                return null;
            }
            // The default AudioType_Max is treated as an effect sound.
            if (a == AudioType.AudioType_Max)
            {
                a = AudioType.AUDIO_TYPE_EFFECT;
            }
            // The listener object is created on first need and then shared.
            if (parent == null)
            {
                if (mListenerObj3d == null)
                {
                    CreateListenerObj3d();
                }
                parent = mListenerObj3d;
            }
            AudioClipLoader loader = MURoot.MUAudioClipLoaderMgr.GetOrCreateClipLoader(parent, name);
            AudioSource source = loader.AudioSource;
            source.spatialize = is3D;
            source.playOnAwake = playAfterAdd;
            // Sounds never loop here; Update detects the end when isPlaying turns false.
            source.loop = false;

            AudioInfo info = new AudioInfo(source);
            info.type = a;
            info.resName = name;
            Sound sound = new Sound { Info = info, DontDestroyAfterPlay = dontDestroyAfterPlay, Callback = callback };
            mSounds.Add(sound);
            // A sound meant to play starts with a fade-in; otherwise its target volume is applied
            // at once.
            if (playAfterAdd)
            {
                info.SetFadeIn();
            }
            else
            {
                info.maxVolume = GetVolumeByType(a);
                info.FinishFadeIn();
            }
            // Once the clip is loaded, Started records whether the source already plays, so Update
            // can remove it after it stops; the caller's callback runs afterwards.
            loader.LoadSound(() =>
            {
                sound.Started = source != null && source.isPlaying;
                if (sound.Callback != null)
                {
                    sound.Callback();
                }
            });
            return source;
        }

        /// <summary>
        /// Works on untracked sources too. By default the loader releases its asset, and its
        /// IsWorking flag is cleared either way.
        /// </summary>
        public void RemoveSound(AudioSource audio, bool releaseBuffer = true)
        {
            Sound sound = Find(audio);
            if (sound != null)
            {
                mSounds.Remove(sound);
            }
            if (audio == null)
            {
                return;
            }
            audio.Stop();
            AudioClipLoader loader = MURoot.MUAudioClipLoaderMgr.GetClipLoader(audio);
            if (loader != null)
            {
                if (releaseBuffer)
                {
                    loader.ReleaseAssert();
                }
                loader.IsWorking = false;
            }
        }

        /// <summary>
        /// Linear search by source; null when the source is not tracked.
        /// </summary>
        private Sound Find(AudioSource audio)
        {
            for (int i = 0; i < mSounds.Count; i++)
            {
                if (mSounds[i].Info.audioSource == audio)
                {
                    return mSounds[i];
                }
            }
            return null;
        }

        public int GetSoundCount(AudioType type)
        {
            int count = 0;
            for (int i = 0; i < mSounds.Count; i++)
            {
                if (mSounds[i].Info.type == type)
                {
                    count++;
                }
            }
            return count;
        }

        public int GetSameEffectSoundNameCount(string sameName)
        {
            int count;
            return mSameEffectNames.TryGetValue(sameName, out count) ? count : 0;
        }

        public void AddSameEffectSoundName(string sameName)
        {
            mSameEffectNames[sameName] = GetSameEffectSoundNameCount(sameName) + 1;
        }

        /// <summary>
        /// Removing an absent name leaves it absent, since a count below 1 is never stored.
        /// </summary>
        public void RemoveSameEffectSoundName(string sameName)
        {
            int count = GetSameEffectSoundNameCount(sameName) - 1;
            if (count > 0)
            {
                mSameEffectNames[sameName] = count;
            }
            else
            {
                mSameEffectNames.Remove(sameName);
            }
        }
        #endregion

        #region play and stop
        /// <summary>
        /// A tracked sound is unpaused, marked started and faded in again before Play; an untracked
        /// source is just played.
        /// </summary>
        public void PlaySound(AudioSource audio)
        {
            Sound sound = Find(audio);
            if (audio == null)
            {
                return;
            }
            if (sound != null)
            {
                sound.Paused = false;
                sound.Started = true;
                sound.Info.SetFadeIn();
            }
            audio.Play();
        }

        /// <summary>
        /// Walks backward because RemoveSound shrinks the list. With bClear false the sources only
        /// stop; they stay tracked, but Update then removes each started, unpaused one not marked
        /// to be kept.
        /// </summary>
        public void StopAudio(bool bClear = true)
        {
            for (int i = mSounds.Count - 1; i >= 0; i--)
            {
                AudioSource source = mSounds[i].Info.audioSource;
                if (bClear)
                {
                    RemoveSound(source, true);
                }
                else if (source != null)
                {
                    source.Stop();
                }
            }
        }

        /// <summary>
        /// Restarts each tracked, unpaused source that is not playing; paused ones wait for
        /// ResumeAudioByType.
        /// </summary>
        public void PlayAudio()
        {
            for (int i = 0; i < mSounds.Count; i++)
            {
                if (!mSounds[i].Paused && mSounds[i].Info.audioSource != null && !mSounds[i].Info.audioSource.isPlaying)
                {
                    PlaySound(mSounds[i].Info.audioSource);
                }
            }
        }

        public void ResumeAudio(AudioSource audio)
        {
            PlaySound(audio);
        }

        /// <summary>
        /// UnPause continues from the paused position without a new fade-in.
        /// </summary>
        public void ResumeAudioAfterPause(AudioSource audio)
        {
            Sound sound = Find(audio);
            if (sound != null)
            {
                sound.Paused = false;
            }
            if (audio != null)
            {
                audio.UnPause();
            }
        }

        public void StopAudioByType(AudioType type)
        {
            for (int i = mSounds.Count - 1; i >= 0; i--)
            {
                if (mSounds[i].Info.type == type)
                {
                    RemoveSound(mSounds[i].Info.audioSource, true);
                }
            }
        }

        public void PlayAudioByType(AudioType type)
        {
            for (int i = 0; i < mSounds.Count; i++)
            {
                if (mSounds[i].Info.type == type)
                {
                    PlaySound(mSounds[i].Info.audioSource);
                }
            }
        }

        /// <summary>
        /// Paused stops Update from treating the silent source as finished.
        /// </summary>
        public void PauseAudioByType(AudioType type)
        {
            for (int i = 0; i < mSounds.Count; i++)
            {
                if (mSounds[i].Info.type == type && mSounds[i].Info.audioSource != null)
                {
                    mSounds[i].Paused = true;
                    mSounds[i].Info.audioSource.Pause();
                }
            }
        }

        public void ResumeAudioByType(AudioType type)
        {
            for (int i = 0; i < mSounds.Count; i++)
            {
                if (mSounds[i].Info.type == type)
                {
                    ResumeAudioAfterPause(mSounds[i].Info.audioSource);
                }
            }
        }
        #endregion

        #region 3D
        /// <summary>
        /// The listener object survives scene loads.
        /// </summary>
        public void CreateListenerObj3d()
        {
            if (mListenerObj3d != null)
            {
                return;
            }
            mListenerObj3d = new GameObject("AudioListenerObj3d");
            mListenerObj3d.AddComponent<AudioListener>();
            UnityEngine.Object.DontDestroyOnLoad(mListenerObj3d);
        }

        public GameObject GetListnerObj3d()
        {
            return mListenerObj3d;
        }

        public void CreateSpaceAudioRootObj()
        {
            if (mSpaceAudioRoot != null)
            {
                return;
            }
            mSpaceAudioRoot = new GameObject("SpaceAudioRoot");
            UnityEngine.Object.DontDestroyOnLoad(mSpaceAudioRoot);
        }

        public void SwitchListenerFollowCamera(bool b)
        {
            mListenerFollowCamera = b;
        }

        public void SetListenerObj3dPos(Vector3 pos)
        {
            if (mListenerObj3d != null)
            {
                mListenerObj3d.transform.position = pos;
            }
        }

        /// <summary>
        /// 0 when either object is missing.
        /// </summary>
        public float Check3DDistance(GameObject distObj)
        {
            if (distObj == null || mListenerObj3d == null)
            {
                return 0f;
            }
            return Vector3.Distance(mListenerObj3d.transform.position, distObj.transform.position);
        }

        /// <summary>Full volume (nearVolume percent of the type's volume) within middleDis, fading out linearly to farDis.</summary>
        public void SetSoundAttenuation(AudioSource audio, float farDis, float middleDis, int nearVolume)
        {
            if (audio == null)
            {
                return;
            }
            audio.spatialize = true;
            audio.spatialBlend = 1f;
            audio.rolloffMode = AudioRolloffMode.Linear;
            audio.minDistance = middleDis;
            audio.maxDistance = farDis;
            Sound sound = Find(audio);
            if (sound != null)
            {
                // Uses the nearVolume percentage: 50 with a type volume of 0.8 gives a target of
                // 0.4, applied at once.
                sound.Info.maxVolume = GetVolumeByType(sound.Info.type) * nearVolume / 100f;
                sound.Info.FinishFadeIn();
            }
        }

        /// <summary>
        /// Scales by the type's level for tracked sources (1 for untracked) and clamps to 0..1;
        /// only the source's current volume changes, not the tracked maxVolume.
        /// </summary>
        public void SetSoundVolume(AudioSource audio, float volume)
        {
            if (audio == null)
            {
                return;
            }
            Sound sound = Find(audio);
            float typeVolume = sound != null ? GetVolumeByType(sound.Info.type) : 1f;
            audio.volume = Mathf.Clamp01(volume * typeVolume);
        }

        public float GetAudioClipLength(AudioSource audio)
        {
            if (audio == null || audio.clip == null)
            {
                return 0f;
            }
            return audio.clip.length;
        }
        #endregion

        public void Update()
        {
            if (mListenerFollowCamera && mListenerObj3d != null)
            {
                Camera cam = Camera.main;
                if (cam != null)
                {
                    mListenerObj3d.transform.position = cam.transform.position;
                    mListenerObj3d.transform.rotation = cam.transform.rotation;
                }
            }
            // Unscaled delta keeps fades running when Time.timeScale is 0.
            float dt = Time.unscaledDeltaTime;
            // Backward, because sounds are removed during the pass.
            for (int i = mSounds.Count - 1; i >= 0; i--)
            {
                Sound sound = mSounds[i];
                AudioInfo info = sound.Info;
                // A destroyed source is dropped directly, without RemoveSound.
                if (info.audioSource == null)
                {
                    mSounds.RemoveAt(i);
                    continue;
                }
                // timeLeft of 0 or more marks an active fade; -1 means none.
                if (info.timeLeft >= 0f)
                {
                    info.timeLeft -= dt;
                    if (info.timeLeft <= 0f)
                    {
                        info.timeLeft = -1f;
                        // A finished fade-in settles at the target; a finished fade-out silences
                        // the source and removes it when removeAtEnd is set.
                        if (info.isFadeIn)
                        {
                            info.FinishFadeIn();
                        }
                        else
                        {
                            info.audioSource.volume = 0f;
                            if (info.removeAtEnd)
                            {
                                RemoveSound(info.audioSource, true);
                                continue;
                            }
                        }
                    }
                    else
                    {
                        info.SetVolume();
                    }
                }
                // A sound counts as started only once seen playing, so one whose clip is still
                // loading is not removed before it begins.
                if (info.audioSource.isPlaying)
                {
                    sound.Started = true;
                }
                else if (sound.Started && !sound.Paused && !sound.DontDestroyAfterPlay)
                {
                    // played to its end
                    RemoveSound(info.audioSource, true);
                }
            }
        }
    }
}
