// Stand-in (stubs/): Unity's audio as data (AudioClip, AudioSource, AudioMixer, AudioMixerGroup): no sound, but clips take their time.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		AudioClip() { }

		// A blank clip of lengthSamples / frequency seconds.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}
	}

	// Time runs with the frames (unscaled, times pitch) while playing; a clip that doesn't loop ends.
	public sealed class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] AudioMixerGroup m_Output;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] float m_Pitch = 1f;
		[SerializeField] bool m_Loop;
		[SerializeField] bool m_Mute;
		[SerializeField] bool m_PlayOnAwake = true;
		[SerializeField] float m_PanStereo;
		[SerializeField] float m_SpatialBlend;

		// Play state is not copied by Instantiate.
		[NonSerialized] bool playing, paused;
		[NonSerialized] float oneShotLeft, m_Time;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public AudioMixerGroup outputAudioMixerGroup { get { return m_Output; } set { m_Output = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool mute { get { return m_Mute; } set { m_Mute = value; } }
		public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
		public float panStereo { get { return m_PanStereo; } set { m_PanStereo = Mathf.Clamp(value, -1f, 1f); } }
		public float spatialBlend { get { return m_SpatialBlend; } set { m_SpatialBlend = Mathf.Clamp01(value); } }
		public float time { get { return m_Time; } set { m_Time = value; } }
		public bool isPlaying { get { return playing || oneShotLeft > 0f; } }

		// Restarts a playing clip; otherwise starts at the current time (0 after Stop or an end).
		public void Play()
		{
			if (m_Clip == null) return;
			if (playing || time >= m_Clip.length) time = 0f;
			playing = true;
			paused = false;
		}

		public void Stop() { playing = paused = false; time = 0f; oneShotLeft = 0f; }
		public void Pause() { if (playing) { playing = false; paused = true; } }
		public void UnPause() { if (paused) { paused = false; playing = true; } }

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null) oneShotLeft = Mathf.Max(oneShotLeft, clip.length);
		}

		void OnEnable() { if (m_PlayOnAwake) Play(); }
		void OnDisable() { Stop(); }

		void Update()
		{
			float step = Time.unscaledDeltaTime * m_Pitch;
			if (oneShotLeft > 0f) oneShotLeft -= step;
			if (!playing) return;
			if (m_Clip == null) { Stop(); return; }
			time += step;
			if (time >= m_Clip.length)
			{
				if (m_Loop && m_Clip.length > 0f) time %= m_Clip.length;
				else { playing = false; time = 0f; }
			}
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float>();

		// Public constructor: stub-only, for the host.
		public AudioMixer() { }

		public bool SetFloat(string name, float value) { values[name] = value; return true; }
		public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
		public bool ClearFloat(string name) { return values.Remove(name); }
	}

	public class AudioMixerGroup : Object
	{
		// Public constructor and setter: stub-only, for the host.
		public AudioMixerGroup() { }
		public AudioMixer audioMixer { get; set; }
	}
}
