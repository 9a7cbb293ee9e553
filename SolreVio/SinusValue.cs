using System;
using UnityEngine;

namespace SolreVio
{
	/// <summary>
	/// A sine wave whose strength is kicked by setting strength.value and then dies down.
	/// </summary>
	[Serializable]
	public class SinusValue
	{
		[Tooltip("Waves per second.")]
		public float frequency = 3f;
		public DecayValue strength = new DecayValue();

		float phase;

		public float value { get; private set; }

		public void Update(float deltaTime)
		{
			strength.Update(deltaTime);

			// At rest the phase goes back to 0, so every kick starts with an upward swing.
			if (strength.value == 0)
				phase = 0;
			else
				phase += frequency * Mathf.PI * 2f * deltaTime;

			value = Mathf.Sin(phase) * strength.value;
		}
	}

	/// <summary>
	/// A value that eases back to exactly 0 over time.
	/// </summary>
	[Serializable]
	public class DecayValue
	{
		public float value;
		[Tooltip("How fast the value dies down.")]
		public float decaySpeed = 3f;

		public void Update(float deltaTime)
		{
			value = Mathf.MoveTowards(Mathf.Lerp(value, 0, decaySpeed * deltaTime), 0, decaySpeed * 0.01f * deltaTime);
		}
	}
}
