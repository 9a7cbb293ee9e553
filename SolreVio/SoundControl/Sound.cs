using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

namespace SolreVio.SoundControl
{
	/// <summary>
	/// A sound effect set up in the scene: one or more clips, played through a pooled SoundPlayer.
	/// </summary>
	[System.Serializable]
	public class Sound
	{
		#region Variables
		public List<AudioClip> clips = new List<AudioClip> ();
		[Range (0, 1)]
		public float volume = 1;
		public float pitch = 1;
		[Tooltip ("Mixer group to play through; none plays straight to the listener.")]
		public AudioMixerGroup output;
		#endregion

		#region Methods
		/// <summary>
		/// Plays one of the clips, a random one when there are several. Without clips nothing plays.
		/// </summary>
		public void Play ()
		{
			if (clips.Count == 0)
			{
				return;
			}

			AudioClip clip = clips.Count == 1 ? clips[0] : clips[Random.Range (0, clips.Count)];
			SoundPlayer.GetPlayer ().Play (this, clip);
		}
		#endregion
	}
}
