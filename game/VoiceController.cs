using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One voice: plays voice lines on its AudioSource, one after another. Listeners (the puppets)
/// get OnEverySecond once a second while a line plays.
/// </summary>
public class VoiceController : MonoBehaviour
{
	AudioSource source;
	Queue<VoiceLine> queue = new Queue<VoiceLine>();
	List<MonoBehaviour> listeners = new List<MonoBehaviour>();
	float secondTimer;

	public bool isPlaying { get { return source.isPlaying; } }

	// How loud the voice sounds right now, 0 to 1.
	public float perceivedVolume { get { return source.isPlaying ? source.volume : 0f; } }

	void Awake()
	{
		source = GetComponent<AudioSource>();
	}

	/// <summary>
	/// A forced line stops the one playing and clears the queue; otherwise it waits its turn.
	/// Lines without clips are skipped.
	/// </summary>
	public void PlayVoiceLine(VoiceLine voiceLine, bool force)
	{
		if (voiceLine.clips == null || voiceLine.clips.Count == 0)
			return;

		if (force)
		{
			queue.Clear();
			source.Stop();
		}

		if (source.isPlaying || queue.Count > 0)
			queue.Enqueue(voiceLine);
		else
			Play(voiceLine);
	}

	void Play(VoiceLine voiceLine)
	{
		source.clip = voiceLine.clips[Random.Range(0, voiceLine.clips.Count)];
		source.Play();
		secondTimer = 0f;
	}

	void Update()
	{
		if (!source.isPlaying && queue.Count > 0)
			Play(queue.Dequeue());

		if (!source.isPlaying)
			return;

		secondTimer += Time.unscaledDeltaTime;
		if (secondTimer >= 1f)
		{
			secondTimer -= 1f;
			for (int i = 0; i < listeners.Count; i++)
				listeners[i].SendMessage("OnEverySecond");
		}
	}

	public void AddVoiceListener(MonoBehaviour listener)
	{
		listeners.Add(listener);
	}

	public void RemoveVoiceListener(MonoBehaviour listener)
	{
		listeners.Remove(listener);
	}
}
