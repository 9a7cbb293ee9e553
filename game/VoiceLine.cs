using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A line for one voice (index into MainVoiceController.controllers); one of its clips is played.
/// </summary>
[Serializable]
public class VoiceLine
{
	public int voiceIndex;
	public List<AudioClip> clips = new List<AudioClip>();

	public void PlayVoiceLine(bool force = false)
	{
		MainVoiceController.instance.PlayVoiceLine(this, force);
	}
}
