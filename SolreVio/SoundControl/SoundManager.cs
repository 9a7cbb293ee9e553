using UnityEngine;
using UnityEngine.Audio;

namespace SolreVio.SoundControl
{
	/// <summary>
	/// Mixer volumes (linear 0..1) stored in PlayerPrefs, so they survive a restart.
	/// </summary>
	public static class SoundManager
	{
		/// <summary>
		/// The PlayerPrefs key of a mixer's volume parameter.
		/// </summary>
		public static string GetKey (AudioMixer mixer, string parameter)
		{
			return mixer.name + "_" + parameter;
		}

		/// <summary>
		/// The stored volume (1 when none), which is also set on the mixer.
		/// </summary>
		public static float GetVolumeByKey (AudioMixer mixer, string key)
		{
			float v = PlayerPrefs.GetFloat (key, 1);
			// The key is built by GetKey, so the parameter is what follows the mixer name.
			mixer.SetVolumeParameter (key.Substring (mixer.name.Length + 1), v);

			return v;
		}

		/// <summary>
		/// Sets the volume on the mixer and stores it.
		/// </summary>
		public static void SetVolume (AudioMixer mixer, string parameter, float v)
		{
			mixer.SetVolumeParameter (parameter, v);
			PlayerPrefs.SetFloat (GetKey (mixer, parameter), v);
			PlayerPrefs.Save ();
		}
	}
}
