/*
 * Sends voice lines and listener registrations to the VoiceController at the given index. Indices
 * outside the list are silently ignored.
 */
using System;
using System.Collections.Generic;
using SolreVio;
using UnityEngine;

public class MainVoiceController : SingletonBehaviour<MainVoiceController>
{
	public List<VoiceController> controllers;

	public void PlayVoiceLine(VoiceLine voiceLine, bool force = false)
	{
		if (voiceLine.voiceIndex >= 0 && voiceLine.voiceIndex < controllers.Count)
		{
			controllers[voiceLine.voiceIndex].PlayVoiceLine(voiceLine, force);
		}
	}

	public void AddVoiceListener(int index, MonoBehaviour listener)
	{
		if (index >= 0 && index < controllers.Count)
		{
			controllers[index].AddVoiceListener(listener);
		}
	}

	public void RemoveVoiceListener(int index, MonoBehaviour listener)
	{
		if (index >= 0 && index < controllers.Count)
		{
			controllers[index].RemoveVoiceListener(listener);
		}
	}
}
