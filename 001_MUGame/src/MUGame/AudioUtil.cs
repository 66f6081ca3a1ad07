/*
 * Builds a mono 44100 Hz AudioClip from raw bytes, reading each 4-byte group as a big-endian float
 * divided by 0x80000000.
 */
using System;

namespace MUGame
{
	using UnityEngine;

	/// <summary>
	/// 声音工具类.
	/// </summary>
	class AudioUtil{
		/// <summary>
		/// 通过byte数组方式创建AudioClip.
		/// </summary>
		/// <returns>音频剪辑.</returns>
		public static AudioClip CreateAudioFromBytes(byte[] data)
		{
			var pcm = ConvertByteToFloat (data);
			var clip = AudioClip.Create ("Sound", pcm.Length, 1, 44100, false, false);
			clip.SetData (pcm, 0);
			return clip;
		}
		
		static float[] ConvertByteToFloat(byte[] array) {

            // Bytes past a multiple of four are dropped: 10 bytes give 2 samples.
            float[] floatArr = new float[array.Length / 4];
            for (int i = 0; i < floatArr.Length; i++)
            {
                // On little-endian hosts each group is reversed in place, so the caller's byte
                // array is changed.
                if (BitConverter.IsLittleEndian)
                    Array.Reverse(array, i * 4, 4);
                floatArr[i] = BitConverter.ToSingle(array, i * 4) / 0x80000000;
            }
            return floatArr;

		}
	}
}
