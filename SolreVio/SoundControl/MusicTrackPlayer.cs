using System;
using System.Collections.Generic;

namespace SolreVio.SoundControl
{
	/// <summary>
	/// Represents one depth: tracks the active track there and every MusicPlayer still sounding at
	/// this depth, including ones fading out.
	/// </summary>
	[Serializable]
	public class MusicTrackPlayer
	{
		#region Variables
		protected MusicManager musicManager;
		#endregion

		#region Properties
		public int depth { get; protected set; }
		public MusicTrack activeTrack { get; protected set; }
		public List<MusicPlayer> players { get; protected set; }
		public bool inUse
		{
			get
			{
				if (activeTrack != null)
				{
					return true;
				}
				else
				{
					// A depth with no track stays in use until its fading players have removed
					// themselves.
					return players.Count > 0;
				}
			}
		}
		#endregion

		#region Constructor
		public MusicTrackPlayer (int depth, MusicManager musicManager)
		{
			this.depth = depth;
			this.musicManager = musicManager;
			this.players = new List<MusicPlayer> ();
		}
		#endregion

		#region MusicTrackPlayerMethods
		/// <summary>
		/// Internal implementation of the MusicManager.PlayMusic logic.
		/// </summary>
		/// <param name="track">The music track to play.</param>
		/// <param name="activeLayers">The list of layers to play. True = active.</param>
		/// <param name="crossFadeTime">The optional music crossFade time.</param>
		public void PlayMusic (MusicTrack track, List<bool> activeLayers, MusicCrossFadeTime crossFadeTime = null)
		{
			// The player takes the track's depth, so an idle player reused from another depth
			// moves to this one.
			depth = track.depth;

			// Replaying the playing track with no layer list keeps its current layer state.
			if (activeTrack == track && activeLayers == null)
			{
				return;
			}

			if (activeLayers == null)
			{
				activeLayers = track.defaultActiveLayers;
			}

			activeTrack = track;

			List<MusicPlayer> trackPlayers = new List<MusicPlayer> ();
			for (int i = 0; i < players.Count; i++)
			{
				// Players already holding this track are kept so a repeat play continues without
				// restarting.
				if (players[i].track == activeTrack)
				{
					trackPlayers.Add (players[i]);
				}
			}

			int wantedPlayers = activeTrack.singleLayer ? 1 : activeTrack.musicLayers.Count;

			while (trackPlayers.Count < wantedPlayers)
			{
				MusicPlayer newPlayer = musicManager.GetMusicPlayer ();
				trackPlayers.Add (newPlayer);
				players.Add (newPlayer);
			}

			for (int i = 0; i < trackPlayers.Count; i++)
			{
				// activeLayers must have at least as many entries as the track has layers.
				bool layerActive = activeTrack.singleLayer ? true : activeLayers[i];
				trackPlayers[i].Play (activeTrack, i, layerActive, crossFadeTime);
			}

			// Runs after the new track's players start, so the old ones fade out during the
			// fade-in as a crossfade. Backwards: an instant stop removes the player at once.
			for (int i = players.Count - 1; i >= 0; i--)
			{
				if (players[i].track != activeTrack)
				{
					players[i].Stop (RemovePlayer, crossFadeTime);
				}
			}
		}

		/// <summary>
		/// Internal implementation of the MusicManager.GetMusicLayerActive logic.
		/// </summary>
		/// <returns>The layer active.</returns>
		/// <param name="layer">The layer index on the track.</param>
		public bool GetMusicLayerActive (int layer)
		{
			if (activeTrack.singleLayer)
			{
				// For a single-layer track any layer index reports whether this depth is busy.
				return inUse;
			}
			else
			{
				for (int i = 0; i < players.Count; i++)
				{
					if (players[i].track == activeTrack && players[i].musicLayer == layer)
					{
						return players[i].layerActive;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Internal implementation of the MusicManager.SetMusicLayer logic.
		/// </summary>
		/// <param name="layer">The layer index to set.</param>
		/// <param name="active">Whether this layer is meant to be active.</param>
		/// <param name="crossFadeTime">The optional music crossFade time.</param>
		public void SetMusicLayer (int layer, bool active, MusicCrossFadeTime crossFadeTime = null)
		{
			if (activeTrack.singleLayer)
			{
				return;
			}

			for (int i = 0; i < players.Count; i++)
			{
				if (players[i].track == activeTrack && players[i].musicLayer == layer)
				{
					players[i].SetLayerActive (active, crossFadeTime);

					return;
				}
			}
		}

		/// <summary>
		/// Internal implementation of the MusicManager.SetMusicLayerFill logic.
		/// </summary>
		/// <param name="layer">The last layer to set active.</param>
		/// <param name="crossFadeTime">The optional music crossFade time.</param>
		public void SetMusicLayerFill (int layer, MusicCrossFadeTime crossFadeTime = null)
		{
			if (activeTrack.singleLayer)
			{
				return;
			}

			for (int i = 0; i < players.Count; i++)
			{
				if (players[i].track == activeTrack)
				{
					players[i].SetLayerActive (players[i].musicLayer <= layer, crossFadeTime);
				}
			}
		}

		/// <summary>
		/// Internal implementation of the MusicManager.StopMusic logic.
		/// </summary>
		/// <param name="crossFadeTime">The optional music crossFade time.</param>
		public void StopMusic (MusicCrossFadeTime crossFadeTime = null)
		{
			// Cleared first so GetPlayerWithTrack no longer finds this depth while the players
			// fade out.
			activeTrack = null;

			// Backwards: an instant stop removes the player at once.
			for (int i = players.Count - 1; i >= 0; i--)
			{
				players[i].Stop (RemovePlayer, crossFadeTime);
			}
		}

		protected void RemovePlayer (MusicPlayer player)
		{
			// Called from each player's StopCompleted, which can happen inside this loop when the
			// fade is instant.
			players.Remove (player);
		}
		#endregion
	}
}
