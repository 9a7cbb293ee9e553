/*
 * Describes one piece of music as an asset: its depth, output, one clip or several layer clips,
 * base volume and default layer fade time. MusicManager gives each depth one MusicTrackPlayer, so
 * starting a track on a depth fades out whatever track that player held. The convenience methods
 * pass this track to MusicManager's static methods. Layer clips and default flags pair by index,
 * and SyncLayers keeps the two lists the same length.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections.Generic;

namespace SolreVio.SoundControl
{
	[CreateAssetMenu (menuName = "ValsaNex/MusicTrack")]
	public class MusicTrack : ScriptableObject
	{
		#region Variables
		[Tooltip("The depth of this MusicTrack. MusicTracks with the same depth conflict and must crossfade, there can be only one MusicTrack active per depth.")]
		[SerializeField]
		protected int _depth;

		[Tooltip("Set whether the music should play through an Audio Mixer first or directly to the Audio Listener. Leave null to use default as set in music configuration!")]
		[SerializeField]
		protected AudioMixerGroup _output;

		[Tooltip("The AudioClip to play as this music. Make sure it loops correctly!")]
		[SerializeField]
		protected AudioClip _musicClip;

		/// <summary>
		/// Used only when _singleLayer is false; each clip gets its own MusicPlayer, and its index
		/// is the layer number.
		/// </summary>
		[Tooltip("All music layers, which are played in sync but can have dynamic volume levels.")]
		[SerializeField]
		protected List<AudioClip> _musicLayers;

		/// <summary>
		/// Used as the layer list when Play gets null, or when a layer call has to start the track
		/// first.
		/// </summary>
		[Tooltip("Which layers are running active by default, when the music first starts playing.")]
		[SerializeField]
		protected List<bool> _defaultActiveLayers;

		/// <summary>
		/// Multiplied by the track fade and layer fade volumes to give the AudioSource volume, so
		/// 0.5 with both fades complete plays at 0.5.
		/// </summary>
		[Tooltip("Base volume of this music track.")]
		[Range (0.0f, 1.0f)]
		[SerializeField]
		protected float _volume = 1;

		/// <summary>
		/// When true, only _musicClip plays on a single player, and MusicTrackPlayer ignores layer
		/// set calls.
		/// </summary>
		[Tooltip("Whether to use a single music layer or multiple.")]
		[SerializeField]
		protected bool _singleLayer = true;

		/// <summary>
		/// Used for layer changes given a null or default crossfade time; track start and stop fall
		/// back to the config default instead.
		/// </summary>
		[Tooltip("Default time with which layers crossfade.")]
		[SerializeField]
		protected float _defaultLayerCrossFadeTime = 1;
		#endregion

		#region Properties
		public int depth { get { return _depth; } }
		public float volume { get { return _volume; } }
		public AudioMixerGroup output { get { return _output; } }
		public bool singleLayer { get { return _singleLayer; } }
		public AudioClip musicClip { get { return _musicClip; } }
		public List<AudioClip> musicLayers { get { return _musicLayers; } }
		public List<bool> defaultActiveLayers { get { return _defaultActiveLayers; } }
		public float defaultLayerCrossFadeTime { get { return _defaultLayerCrossFadeTime; } }
		/// <summary>
		/// In layer mode one non-null clip is enough, so layers [null, clipB] give true.
		/// </summary>
		public bool hasClip
		{
			get
			{
				if (_singleLayer)
				{
					return _musicClip != null;
				}
				else
				{
					if (_musicLayers.Count > 0)
					{
						for (int i = 0; i < _musicLayers.Count; i++)
						{
							if (_musicLayers[i] != null)
							{
								return true;
							}
						}
					}

					return false;
				}
			}
		}
		#endregion

		/// <summary>
		/// Sync the default active layer list with the music layers. Only a first added entry starts active.
		/// </summary>
		public void SyncLayers()
		{
			// A new entry is true only when the list was empty, so going from [] to three layers
			// gives [true, false, false].
			while (_defaultActiveLayers.Count < _musicLayers.Count)
			{
				_defaultActiveLayers.Add(_defaultActiveLayers.Count == 0);
			}

			// Trims from the end, so the remaining layers keep their flags.
			while (_defaultActiveLayers.Count > _musicLayers.Count)
			{
				_defaultActiveLayers.RemoveAt(_defaultActiveLayers.Count - 1);
			}
		}

		#region ConvenienceMethods
		/// <summary>
		/// With null layers, a track already playing on its player is left as it is; otherwise it
		/// starts with defaultActiveLayers.
		/// </summary>
		public MusicTrackPlayer Play (MusicCrossFadeTime crossFadeTime = null)
		{
			return Play (null, crossFadeTime);
		}

		public MusicTrackPlayer Play (List<bool> activeLayers, MusicCrossFadeTime crossFadeTime = null)
		{
			return MusicManager.PlayMusic (this, activeLayers, crossFadeTime);
		}

		/// <summary>
		/// False when no player holds this track.
		/// </summary>
		public bool GetMusicLayerActive (int layer)
		{
			return MusicManager.GetMusicLayerActive (this, layer);
		}

		/// <summary>
		/// If no player holds this track, it starts with its default layers, and then the layer is
		/// set.
		/// </summary>
		public void SetMusicLayer (int layer, bool active, MusicCrossFadeTime crossFadeTime = null)
		{
			MusicManager.SetMusicLayer (this, layer, active, crossFadeTime);
		}

		public void ActivateMusicLayer (int layer, MusicCrossFadeTime crossFadeTime = null)
		{
			MusicManager.SetMusicLayer (this, layer, true, crossFadeTime);
		}

		public void DeactivateMusicLayer (int layer, MusicCrossFadeTime crossFadeTime = null)
		{
			MusicManager.SetMusicLayer (this, layer, false, crossFadeTime);
		}

		/// <summary>
		/// If the track is not playing, it starts with layers 0 through layer active, so layer 1 of
		/// four gives [true, true, false, false].
		/// </summary>
		public void SetMusicLayerFill (int layer, MusicCrossFadeTime crossFadeTime = null)
		{
			MusicManager.SetMusicLayerFill (this, layer, crossFadeTime);
		}

		/// <summary>
		/// Stops every player whose active track is this one.
		/// </summary>
		public void Stop (MusicCrossFadeTime crossFadeTime = null)
		{
			MusicManager.StopMusic (this, crossFadeTime);
		}
		#endregion
	}
}
