/*
 * Holds the fade state for one AudioSource: remaining time, direction, target volume for its audio
 * type, and whether it should be removed at the end. SetFadeIn and SetFadeOut start a fade lasting
 * EngineDelegate.VolumeDuration, with the target taken from MURoot.MUAudioMgr. SetVolume maps
 * timeLeft linearly onto volume, so lowering timeLeft between calls produces the ramp.
 * FinishFadeIn snaps to the final level.
 */
using System;

namespace MUEngine
{
    internal class AudioInfo
    {
        /// <summary>
        /// Negative until SetFadeIn or SetFadeOut sets a duration.
        /// </summary>
        public float timeLeft = -1f;
        public bool removeAtEnd=false;
        public bool isFadeIn = true;
        public AudioType type;
        public UnityEngine.AudioSource audioSource;
        public float maxVolume = 1.0f;
        public string resName = string.Empty;

        public AudioInfo(UnityEngine.AudioSource source)
        {
            audioSource = source;
        }

        public void SetFadeIn()
        {
            timeLeft = EngineDelegate.VolumeDuration; 
            isFadeIn = true;
            removeAtEnd = false;
            audioSource.volume = 0f;
            maxVolume = MURoot.MUAudioMgr.GetVolumeByType (type);
        }

        public void SetFadeOut(bool remove=false)
        {
            timeLeft = EngineDelegate.VolumeDuration;
            isFadeIn = false;
            maxVolume = MURoot.MUAudioMgr.GetVolumeByType (type);
            audioSource.volume = System.Math.Min (1f, maxVolume);
            removeAtEnd = remove;
        }

        public void SetVolume()
        {
            // The target is capped at 1, the top of the AudioSource volume range.
            float realMaxVolume = System.Math.Min (1f, this.maxVolume);

            if (isFadeIn)
            {
    		    // Example: duration 2, timeLeft 0.5, max 0.8 gives (2 - 0.5) * 0.8 / 2 = 0.6.
    		    audioSource.volume = (EngineDelegate.VolumeDuration-timeLeft) * realMaxVolume / EngineDelegate.VolumeDuration;
            }
            else
            {
                // Mirrors fade-in: the same numbers give 0.5 * 0.8 / 2 = 0.2, reaching 0 when
                // timeLeft hits 0.
                audioSource.volume = timeLeft * realMaxVolume / EngineDelegate.VolumeDuration;
            }
        }
        public void FinishFadeIn()
        {
            float realMaxVolume = System.Math.Min (1f, this.maxVolume);
            audioSource.volume = realMaxVolume;
        }
    }
}
