/*
 * A Unity component that hands its track to track.Play with the configured cross-fade time, on
 * Awake by default or whenever PlayMusic is called.
 */
using UnityEngine;

namespace SolreVio.SoundControl {
    
    public class MusicPlay : MonoBehaviour {

        public MusicTrack track;
        public MusicCrossFadeTime crossFadeTime;
        public bool playOnAwake = true;
        /// <summary>
        /// Unity calls Awake once when the component loads, before Start, so clearing playOnAwake
        /// leaves playback to explicit PlayMusic calls.
        /// </summary>
        private void Awake () {
            if (playOnAwake) {
                PlayMusic();
            }
        }

        public void PlayMusic() {
            track.Play(crossFadeTime);
        }
    }
}
