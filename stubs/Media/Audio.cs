// Stand-in (stubs/): Unity's audio as data (AudioClip, AudioSource, AudioMixer, AudioMixerGroup): no sound, but clips take their time.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		AudioClip() { }

		// A blank clip of lengthSamples / frequency seconds.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	// Time runs with the frames (unscaled, times pitch) while playing; a clip that doesn't loop ends.
	public sealed class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] float m_Pitch = 1f;
		[SerializeField] bool m_Loop;
		[SerializeField] bool m_PlayOnAwake = true;

		// Play state is not copied by Instantiate.
		[NonSerialized] bool playing;
		[NonSerialized] float m_Time;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public AudioMixerGroup outputAudioMixerGroup { set { } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public float pitch { set { m_Pitch = value; } }
		public bool loop { set { m_Loop = value; } }
		public bool playOnAwake { set { m_PlayOnAwake = value; } }
		public float panStereo { set { } }
		public float spatialBlend { set { } }
		public float time { get { return m_Time; } set { m_Time = value; } }
		public bool isPlaying { get { return playing; } }

		// Restarts a playing clip; otherwise starts at the current time (0 after Stop or an end).
		public void Play()
		{
			if (m_Clip == null) return;
			if (playing || time >= m_Clip.length) time = 0f;
			playing = true;
		}

		public void Stop() { playing = false; time = 0f; }

		void OnEnable() { if (m_PlayOnAwake) Play(); }
		void OnDisable() { Stop(); }

		void Update()
		{
			float step = Time.unscaledDeltaTime * m_Pitch;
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

	public class AudioMixerGroup : Object { }
}
