using System;
using UnityEngine;

namespace SolreVio
{
	/// <summary>
	/// Eases a value to a target: a lerp for the fast start, then a move-towards so it lands exactly.
	/// </summary>
	[Serializable]
	public class LerpMoveValue
	{
		public float lerpSpeed = 4f;
		public float moveSpeed = 1f;

		/// <summary>
		/// deltaTime -1 uses this frame's Time.deltaTime.
		/// </summary>
		public float Move(float current, float target, float deltaTime)
		{
			if (deltaTime < 0)
				deltaTime = Time.deltaTime;

			current = Mathf.Lerp(current, target, lerpSpeed * deltaTime);
			return Mathf.MoveTowards(current, target, moveSpeed * deltaTime);
		}
	}
}
