using UnityEngine;
using UnityEngine.Audio;

namespace SolreVio.SoundControl
{
	public static class AudioMixerExtensions
	{
		/// <summary>
		/// Sets a linear volume (0..1) on an exposed mixer parameter as decibels; 0 is silent (-80 dB).
		/// </summary>
		public static void SetVolumeParameter (this AudioMixer mixer, string parameter, float v)
		{
			mixer.SetFloat (parameter, v > 0 ? Mathf.Max (-80f, 20f * Mathf.Log10 (v)) : -80f);
		}
	}
}
