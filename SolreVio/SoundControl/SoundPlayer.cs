using System.Collections.Generic;
using UnityEngine;

namespace SolreVio.SoundControl
{
	/// <summary>
	/// Plays one Sound on its AudioSource; deactivates itself when the clip ends, which puts it back
	/// in the pool.
	/// </summary>
	public class SoundPlayer : MonoBehaviour
	{
		#region Variables
		static GameObject holder;
		static List<SoundPlayer> pool = new List<SoundPlayer> ();

		AudioSource audioSource;
		#endregion

		#region Pool
		/// <summary>
		/// An inactive player from the pool, or a new one. Players live under a holder that survives
		/// scene loads.
		/// </summary>
		public static SoundPlayer GetPlayer ()
		{
			if (holder == null)
			{
				holder = new GameObject ("SoundPlayers");
				DontDestroyOnLoad (holder);
				pool.Clear ();
			}

			for (int i = 0; i < pool.Count; i++)
			{
				if (!pool[i].gameObject.activeSelf)
				{
					pool[i].gameObject.SetActive (true);

					return pool[i];
				}
			}

			GameObject obj = new GameObject ("SoundPlayer");
			obj.transform.parent = holder.transform;

			SoundPlayer player = obj.AddComponent<SoundPlayer> ();
			player.audioSource = obj.AddComponent<AudioSource> ();
			player.audioSource.playOnAwake = false;
			pool.Add (player);

			return player;
		}
		#endregion

		#region Methods
		public void Play (Sound sound, AudioClip clip)
		{
			audioSource.clip = clip;
			audioSource.volume = sound.volume;
			audioSource.pitch = sound.pitch;
			audioSource.outputAudioMixerGroup = sound.output;
			audioSource.Play ();
		}

		void Update ()
		{
			if (!audioSource.isPlaying)
			{
				gameObject.SetActive (false);
			}
		}
		#endregion
	}
}
