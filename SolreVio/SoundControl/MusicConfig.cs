/*
 * Supplies music defaults read through MusicManager.config: the fallback mixer group for tracks
 * with no output of their own, and the fallback crossfade time for starting and stopping tracks.
 */
using UnityEngine.Audio;
using UnityEngine;

namespace SolreVio.SoundControl
{
	public class MusicConfig : SingletonConfig<MusicConfig>
	{
		#region Variables
		[Tooltip("Set whether the music should play through an Audio Mixer first or directly to the Audio Listeners.")]
		[SerializeField]
		protected AudioMixerGroup _musicOutput;

		[Header("Music Configuration")]
		[Tooltip("Time to complete a crossfade between two music tracks")]
		[SerializeField]
		protected float _defaultCrossfadeTime = 2;
		#endregion

		#region Properties
		/// <summary>
		/// Used when the given crossfade time is null or resolves to a negative value, which is
		/// what defaultValue gives (-1).
		/// </summary>
		public float defaultCrossfadeTime { get { return _defaultCrossfadeTime;} }
		public AudioMixerGroup musicOutput { get { return _musicOutput;} }
		#endregion
	}
}
