using UnityEngine;
using System;

namespace SolreVio.SoundControl
{
	/// <summary>
	/// Plays one clip (one layer of one track) and fades two volumes independently: the track fade
	/// in/out and the layer fade.
	/// </summary>
	public class MusicPlayer : MonoBehaviour
	{
		#region Variables
		protected Action<MusicPlayer> stopCallback;
		#endregion

		#region Properties
		public MusicTrack track { get; protected set; }
		public int musicLayer { get; protected set; }
		public AudioSource audioSource { get; protected set; }
		public bool trackActive { get; protected set; }
		public float trackVolume { get; protected set; }
		public float trackFadeTime { get; protected set; }
		public bool layerActive { get; protected set; }
		public float layerVolume { get; protected set; }
		public float layerFadeTime { get; protected set; }
		#endregion

		#region Methods
		/// <summary>
		/// Play a specified track on this player.
		/// </summary>
		/// <param name="track">The music track to play.</param>
		/// <param name="layer">The music layer to play, keep 0 if not using layers.</param>
		/// <param name="layerActive">Whether the layer is active when starting to play, true = active.</param>
		/// <param name="crossFadeTime">The optional music crossFade time.</param>
		public void Play (MusicTrack track, int layer, bool layerActive, MusicCrossFadeTime crossFadeTime)
		{
			SetupSource ();

			SetTrackFadeTime (crossFadeTime);

			// A replay with other layers fades them as SetLayerActive does.
			if (this.track == track)
			{
				SetLayerActive (layerActive, crossFadeTime);
			}

			// Replaying the same track keeps the running clip and its current fade, so a repeated
			// Play only retargets volumes instead of restarting the audio.
			if (this.track != track)
			{
				this.track = track;
				// A new track starts silent and fades in through Update unless the fade time is
				// zero.
				trackVolume = 0;
				layerVolume = layerActive ? 1 : 0;

				musicLayer = layer;
				audioSource.clip = track.singleLayer ? track.musicClip : track.musicLayers[layer];
				audioSource.outputAudioMixerGroup = track.output != null ? track.output : MusicManager.config.musicOutput;
				audioSource.Play ();
			}

			// With zero fade Update never moves the volume, so it must be set here directly.
			if (trackFadeTime == 0)
			{
				trackVolume = 1;
				UpdateSource ();
			}

			// Single-layer tracks always count their only layer as active, whatever the caller
			// passed.
			this.layerActive = track.singleLayer ? true : layerActive;
			trackActive = true;

			gameObject.SetActive (true);
		}

		/// <summary>
		/// Sets up the AudioSource component.
		/// </summary>
		protected void SetupSource ()
		{
			if (audioSource == null)
			{
				audioSource = gameObject.AddComponent<AudioSource> ();
				audioSource.panStereo = 0;
				audioSource.spatialBlend = 0;
				// Starts at zero so a freshly added source makes no sound before its first volume
				// update.
				audioSource.volume = 0;
				audioSource.pitch = 1;
				audioSource.loop = true;
			}
		}

		/// <summary>
		/// Sets the active state of a music layer.
		/// </summary>
		/// <param name="active">If set to <c>true</c> layer is active.</param>
		/// <param name="crossFadeTime">The optional music crossFade time.</param>
		public void SetLayerActive (bool active, MusicCrossFadeTime crossFadeTime = null)
		{
			SetLayerFadeTime (crossFadeTime);
			layerActive = active;

			// Zero fade time would stall Update, so the layer volume jumps immediately.
			if (layerFadeTime == 0)
			{
				layerVolume = active ? 1 : 0;
				UpdateSource ();
			}
		}

		/// <summary>
		/// Stop playing on this player.
		/// </summary>
		/// <param name="callback">A callback to call once the track is fully done. Exception when fade time is zero.</param>
		/// <param name="crossFadeTime">The optional music crossFade time.</param>
		public void Stop (Action<MusicPlayer> callback, MusicCrossFadeTime crossFadeTime)
		{
			SetTrackFadeTime (crossFadeTime);
			stopCallback = callback;

			trackActive = false;
			layerActive = false;

			// An instant stop completes synchronously, so the callback runs before Stop returns.
			if (trackFadeTime == 0)
			{
				trackVolume = 0;
				UpdateSource ();
				StopCompleted ();
			}
		}

		/// <summary>
		/// Sets the trackFadeTime according to the crossFadeTime.
		/// </summary>
		/// <param name="crossFadeTime">Cross fade time.</param>
		protected void SetTrackFadeTime (MusicCrossFadeTime crossFadeTime)
		{
			float fade = crossFadeTime == null ? -1 : crossFadeTime.value;
			// A negative value means use the default; for example default type returns -1 and
			// takes the configured crossfade time, instant returns 0.
			trackFadeTime = fade >= 0 ? fade : MusicManager.config.defaultCrossfadeTime;
		}

		/// <summary>
		/// Sets the layerFadeTime according to the crossFadeTime.
		/// </summary>
		/// <param name="crossFadeTime">Cross fade time.</param>
		protected void SetLayerFadeTime (MusicCrossFadeTime crossFadeTime)
		{
			float fade = crossFadeTime == null ? -1 : crossFadeTime.value;
			// Layer fades fall back to the track's own default rather than the global crossfade
			// time.
			layerFadeTime = fade >= 0 ? fade : track.defaultLayerCrossFadeTime;
		}

		/// <summary>
		/// Called once the fading is done on the track and it has stopped playing.
		/// </summary>
		protected void StopCompleted ()
		{
			audioSource.Stop ();

			// Runs the callback before clearing track, so the owner still sees which track this
			// player held.
			stopCallback (this);
			stopCallback = null;

			gameObject.SetActive (false);

			track = null;
		}

		private void Update ()
		{
			bool change = false;
			float targetVolume = trackActive ? 1 : 0;

			if (trackVolume != targetVolume && trackFadeTime > 0)
			{
				// Step is 1/fade per second of unscaled time, so a 2 second fade moves 0.5 per
				// second and keeps working while the game is paused via timeScale.
				trackVolume = Mathf.MoveTowards (trackVolume, targetVolume, (1f / trackFadeTime) * Time.unscaledDeltaTime);
				change = true;
			}

			targetVolume = layerActive ? 1 : 0;
			if (layerVolume != targetVolume && layerFadeTime > 0)
			{
				layerVolume = Mathf.MoveTowards (layerVolume, targetVolume, (1f / layerFadeTime) * Time.unscaledDeltaTime);
				change = true;
			}

			if (change)
			{
				UpdateSource ();
			}

			// Reached once a fade-out finishes; an instant stop has already deactivated the
			// object, so Update no longer runs.
			if (trackVolume <= 0 && !trackActive)
			{
				StopCompleted ();
			}
		}

		/// <summary>
		/// Updates the tracks volume according to volume, layerVolume and trackVolume.
		/// </summary>
		protected void UpdateSource ()
		{
			audioSource.volume = trackVolume * layerVolume * track.volume;
		}
		#endregion
	}
}
