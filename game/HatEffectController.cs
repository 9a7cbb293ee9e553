/*
 * Sets the voice mixer's low-pass cutoff to match the hat being worn. HatSwapped looks up the hat
 * ID and falls back to the default cutoff when there is no match. HatUnSwapped restores the
 * default only when the removed hat is the active one.
 */
using System;
using System.Collections.Generic;
using SolreVio;
using UnityEngine;
using UnityEngine.Audio;

public class HatEffectController : SingletonBehaviour<HatEffectController>
{
	[Serializable]
	public class HatEffect
	{
		public int hatID;
		public float lowPassCutOffFrequency;
	}

	public List<HatEffect> hatEffects;

	int activeID;
	public float defaultLowPassCutOffFrequency;
	/// <summary>
	/// The name of the exposed AudioMixer parameter that both methods write.
	/// </summary>
	public string lowPassCutOffFrequencyName;
	public AudioMixer voiceMixer;

	public void HatSwapped(int hatID)
	{
		float lowPassCutOffFrequency = defaultLowPassCutOffFrequency;
		activeID = hatID;

		// The scan does not stop at the first match, so with duplicate IDs the last entry wins.
		for (int i = 0; i < hatEffects.Count; i++)
		{
			if (hatID == hatEffects[i].hatID)
			{
				lowPassCutOffFrequency = hatEffects[i].lowPassCutOffFrequency;
			}
		}

		voiceMixer.SetFloat(lowPassCutOffFrequencyName, lowPassCutOffFrequency);
	}

	public void HatUnSwapped(int hatID)
	{
		if (hatID == activeID)
		{
			voiceMixer.SetFloat(lowPassCutOffFrequencyName, defaultLowPassCutOffFrequency);
			// The value -1 marks that no hat is active, so a later unswap of any ID leaves the
			// mixer unchanged.
			activeID = -1;
		}
	}
}
