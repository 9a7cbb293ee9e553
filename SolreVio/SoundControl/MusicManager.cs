using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace SolreVio.SoundControl
{
	/// <summary>
	/// Owns two pools: one MusicTrackPlayer per depth, and the shared MusicPlayer components those
	/// players borrow, one per layer.
	/// </summary>
	public class MusicManager : Singleton<MusicManager, MusicConfig>
	{
		#region Variables
		protected List<MusicTrackPlayer> musicTrackPlayers;
		protected List<MusicPlayer> musicPlayers;
		#endregion

		#region Setup
		protected override void Setup ()
		{
			musicTrackPlayers = new List<MusicTrackPlayer> ();
			musicPlayers = new List<MusicPlayer> ();

			base.Setup ();
		}
		#endregion

		#region Methods
		#region PlayMusic
		/// <summary>
		/// Plays the specified track.
		/// </summary>
		/// <param name="track">The music track to play.</param>
		/// <param name="crossFadeTime">The optional music crossFade time.</param>
		public static MusicTrackPlayer PlayMusic (MusicTrack track, List<bool> activeLayers, MusicCrossFadeTime crossFadeTime = null)
		{
			return Singleton<MusicManager>.instance.PlayMusicInternal (track, activeLayers, crossFadeTime);
		}

		/// <summary>
		/// Internal implementation of the PlayMusic logic.
		/// </summary>
		/// <param name="track">The music track to play.</param>
		/// <param name="activeLayers">The list of layers to play. True = active.</param>
		/// <param name="crossFadeTime">The optional music crossFade time.</param>
		protected MusicTrackPlayer PlayMusicInternal (MusicTrack track, List<bool> activeLayers, MusicCrossFadeTime crossFadeTime = null)
		{
			MusicTrackPlayer player = GetPlayerWithDepth (track.depth);
			player.PlayMusic (track, activeLayers, crossFadeTime);

			return player;
		}
		#endregion

		#region StopMusic
		/// <summary>
		/// Stops a track on all available players.
		/// </summary>
		/// <param name="track">The music track to stop playing.</param>
		public static void StopMusic (MusicTrack track, MusicCrossFadeTime crossFadeTime = null)
		{
			// Checks every depth, so a track is stopped wherever it is playing.
			for (int i = 0; i < Singleton<MusicManager>.instance.musicTrackPlayers.Count; i++)
			{
				if (Singleton<MusicManager>.instance.musicTrackPlayers[i].activeTrack == track)
				{
					Singleton<MusicManager>.instance.musicTrackPlayers[i].StopMusic (crossFadeTime);
				}
			}
		}

		/// <summary>
		/// Stops the music player with the specified depth.
		/// </summary>
		/// <param name="depth">The depth of the player to stop.</param>
		public static void StopMusic (int depth, MusicCrossFadeTime crossFadeTime = null)
		{
			// Creates a player at that depth if none exists, so stopping an empty depth leaves an
			// idle player behind.
			GetPlayerWithDepth (depth).StopMusic (crossFadeTime);
		}
		#endregion

		#region MusicLayerMethods
		/// <summary>
		/// Gets the activity of a layer.
		/// </summary>
		/// <returns>Returns the layer's active state. True = active.</returns>
		/// <param name="track">The music track this is about.</param>
		/// <param name="layer">The layer index on the track.</param>
		public static bool GetMusicLayerActive (MusicTrack track, int layer)
		{
			return Singleton<MusicManager>.instance.GetMusicLayerActiveInternal (track, layer);
		}

		/// <summary>
		/// Internal implementation of the GetMusicLayerActive logic.
		/// </summary>
		/// <returns>The layer active.</returns>
		/// <param name="track">The music track this is about.</param>
		/// <param name="layer">The layer index on the track.</param>
		protected bool GetMusicLayerActiveInternal (MusicTrack track, int layer)
		{
			MusicTrackPlayer player = GetPlayerWithTrack (track);

			// A track that is not playing reports every layer as inactive instead of failing.
			if (player == null)
			{
				return false;
			}

			return player.GetMusicLayerActive (layer);
		}

		/// <summary>
		/// Activates/Deactivates a music layer on a track.
		/// </summary>
		/// <param name="track">The music track this is about.</param>
		/// <param name="layer">The layer index to set.</param>
		/// <param name="active">Whether this layer is meant to be active.</param>
		/// <param name="crossFadeTime">The optional music crossFade time.</param>
		public static void SetMusicLayer (MusicTrack track, int layer, bool active, MusicCrossFadeTime crossFadeTime = null)
		{
			Singleton<MusicManager>.instance.SetMusicLayerInternal (track, layer, active, crossFadeTime);
		}

		/// <summary>
		/// Internal implementation of the SetMusicLayer logic.
		/// </summary>
		/// <param name="track">The music track this is about.</param>
		/// <param name="layer">The layer index to set.</param>
		/// <param name="active">Whether this layer is meant to be active.</param>
		/// <param name="crossFadeTime">The optional music crossFade time.</param>
		protected void SetMusicLayerInternal (MusicTrack track, int layer, bool active, MusicCrossFadeTime crossFadeTime = null)
		{
			MusicTrackPlayer player = GetPlayerWithTrack (track);

			if (player == null)
			{
				// Setting a layer on a track that is not playing starts it with its default layers
				// first, then applies the requested layer on top.
				player = PlayMusicInternal (track, track.defaultActiveLayers, crossFadeTime);
			}

			player.SetMusicLayer (layer, active, crossFadeTime);
		}

		/// <summary>
		/// Sets all music layers up to the specified layer to active, all above to inactive.
		/// </summary>
		/// <param name="track">The music track this is about.</param>
		/// <param name="layer">The last layer to set active.</param>
		/// <param name="crossFadeTime">The optional music crossFade time.</param>
		public static void SetMusicLayerFill (MusicTrack track, int layer, MusicCrossFadeTime crossFadeTime = null)
		{
			Singleton<MusicManager>.instance.SetMusicLayerFillInternal (track, layer, crossFadeTime);
		}

		/// <summary>
		/// Internal implementation of the SetMusicLayerFill logic.
		/// </summary>
		/// <param name="track">The music track this is about.</param>
		/// <param name="layer">The last layer to set active.</param>
		/// <param name="crossFadeTime">The optional music crossFade time.</param>
		protected void SetMusicLayerFillInternal (MusicTrack track, int layer, MusicCrossFadeTime crossFadeTime = null)
		{
			MusicTrackPlayer player = GetPlayerWithTrack (track);

			if (player == null)
			{
				List<bool> activeLayers = new List<bool> ();

				// A single-layer track gets an empty list, which MusicTrackPlayer ignores for
				// single-layer tracks.
				if (!track.singleLayer)
				{
					for (int i = 0; i < track.musicLayers.Count; i++)
					{
						// Layers 0 to layer inclusive are active; for example, layer 1 on four
						// layers gives true, true, false, false.
						activeLayers.Add (i <= layer);
					}
				}

				PlayMusicInternal (track, activeLayers, crossFadeTime);

				// The new player already has the requested layer pattern, so no second fill call
				// is needed.
				return;
			}

			player.SetMusicLayerFill (layer, crossFadeTime);
		}
		#endregion

		#region GetPlayer
		/// <summary>
		/// Gets existing or creates a new MusicTrackPlayer with the specific depth.
		/// </summary>
		/// <returns>The player with depth.</returns>
		/// <param name="depth">The depth the player should have.</param>
		public static MusicTrackPlayer GetPlayerWithDepth (int depth)
		{
			return Singleton<MusicManager>.instance.GetPlayerWithDepthInternal (depth);
		}

		/// <summary>
		/// Internal implementation of the GetPlayerWithDepth logic.
		/// </summary>
		/// <returns>The player with depth.</returns>
		/// <param name="depth">The depth the player should have.</param>
		protected MusicTrackPlayer GetPlayerWithDepthInternal (int depth)
		{
			// An exact depth match wins even if found after an idle player; otherwise the last
			// idle player is reused and adopts the new depth when played.
			MusicTrackPlayer unused = null;

			for (int i = 0; i < musicTrackPlayers.Count; i++)
			{
				if (musicTrackPlayers[i].depth == depth)
				{
					return musicTrackPlayers[i];
				}
				else if (!musicTrackPlayers[i].inUse)
				{
					unused = musicTrackPlayers[i];
				}
			}

			// Only when every existing player is busy at another depth is a new one created.
			if (unused == null)
			{
				unused = new MusicTrackPlayer (depth, this);
				musicTrackPlayers.Add (unused);
			}

			return unused;
		}

		/// <summary>
		/// Gets existing or creates a new MusicTrackPlayer with the specified track playing.
		/// </summary>
		/// <returns>The player with the specified track.</returns>
		/// <param name="track">The track that should be playing on this player.</param>
		public static MusicTrackPlayer GetPlayerWithTrack (MusicTrack track)
		{
			return Singleton<MusicManager>.instance.GetPlayerWithTrackInternal (track);
		}

		/// <summary>
		/// Internal implementation of the GetPlayerWithTrack logic.
		/// </summary>
		/// <returns>The player with the specified track.</returns>
		/// <param name="track">The track that should be playing on this player.</param>
		protected MusicTrackPlayer GetPlayerWithTrackInternal (MusicTrack track)
		{
			for (int i = 0; i < musicTrackPlayers.Count; i++)
			{
				if (musicTrackPlayers[i].activeTrack == track)
				{
					return musicTrackPlayers[i];
				}
			}

			return null;
		}

		/// <summary>
		/// Gets an inactive MusicPlayer, or creates a new one.
		/// </summary>
		/// <returns>The music player.</returns>
		public MusicPlayer GetMusicPlayer ()
		{
			for (int i = 0; i < musicPlayers.Count; i++)
			{
				// Inactive GameObjects are free: StopCompleted deactivates a player once its
				// fade-out ends.
				if (!musicPlayers[i].gameObject.activeSelf)
				{
					musicPlayers[i].gameObject.SetActive (true);

					return musicPlayers[i];
				}
			}

			GameObject musicPlayerObj = new GameObject ("MusicPlayer");
			// Parenting under the manager keeps pooled players alive as long as the manager
			// object.
			musicPlayerObj.transform.parent = this.transform;

			MusicPlayer player = musicPlayerObj.AddComponent<MusicPlayer> ();
			musicPlayers.Add (player);

			return player;
		}
		#endregion
		#endregion
	}
}
