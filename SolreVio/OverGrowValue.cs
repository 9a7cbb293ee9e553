using System;
using UnityEngine;

namespace SolreVio
{
	/// <summary>
	/// While grow, value springs from 0 past 1 and settles at 1; otherwise it falls to exactly 0.
	/// </summary>
	[Serializable]
	public class OverGrowValue
	{
		public bool grow;
		public float value;

		[Tooltip("Spring strength pulling the value to 1 while growing.")]
		public float stiffness = 150f;
		[Tooltip("Spring damping; lower gives more overshoot.")]
		public float damping = 12f;
		[Tooltip("Units per second the value falls while not growing.")]
		public float shrinkSpeed = 4f;

		float velocity;

		/// <summary>
		/// deltaTime -1 uses this frame's Time.deltaTime.
		/// </summary>
		public void Update(float deltaTime = -1)
		{
			if (deltaTime < 0)
				deltaTime = Time.deltaTime;

			if (grow)
			{
				if (value == 1 && velocity == 0)
					return;

				velocity += ((1 - value) * stiffness - velocity * damping) * deltaTime;
				value += velocity * deltaTime;

				// Snaps once close, so the value ends on exactly 1.
				if (Mathf.Abs(1 - value) < 0.001f && Mathf.Abs(velocity) < 0.01f)
				{
					value = 1;
					velocity = 0;
				}
			}
			else
			{
				velocity = 0;
				value = Mathf.MoveTowards(value, 0, shrinkSpeed * deltaTime);
			}
		}
	}
}
