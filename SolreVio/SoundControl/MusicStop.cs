using UnityEngine;

namespace SolreVio.SoundControl
{
	public class MusicStop : MonoBehaviour
	{
		#region Variables
		public int depth;
		public MusicCrossFadeTime crossFadeTime;
		/// <summary>
		/// When cleared, StopMusic must be called from elsewhere, such as a UnityEvent.
		/// </summary>
		public bool stopOnAwake = true;
		#endregion

		private void Awake ()
		{
			if (stopOnAwake)
			{
				StopMusic ();
			}
		}

		/// <summary>
		/// Calls the MusicManager to stop the set music depth with the set crossfade time.
		/// </summary>
		public void StopMusic ()
		{
			// Stops whatever track holds this depth, not a specific track.
			MusicManager.StopMusic (depth, crossFadeTime);
		}
	}
}
