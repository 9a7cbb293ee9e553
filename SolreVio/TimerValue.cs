using System;
using UnityEngine;

namespace SolreVio
{
	/// <summary>
	/// Counts down time and then calls its callback once. Advanced by the owner's Update.
	/// </summary>
	[Serializable]
	public class TimerValue
	{
		public float time;

		float timeLeft;
		Action callback;

		public bool isRunning { get; private set; }

		public void Run()
		{
			Run(null, true);
		}

		public void Run(Action callback)
		{
			Run(callback, true);
		}

		public void Run(float time, Action callback)
		{
			this.time = time;
			Run(callback, true);
		}

		/// <summary>
		/// restart false: a countdown that is already running is kept as it is (with its callback).
		/// </summary>
		public void Run(Action callback, bool restart)
		{
			if (isRunning && !restart)
				return;

			this.callback = callback;
			timeLeft = time;
			isRunning = true;
		}

		/// <summary>
		/// deltaTime -1 uses this frame's Time.deltaTime.
		/// </summary>
		public void Update(float deltaTime = -1)
		{
			if (!isRunning)
				return;

			if (deltaTime < 0)
				deltaTime = Time.deltaTime;

			timeLeft -= deltaTime;

			if (timeLeft <= 0)
			{
				// Stopped before the call, so the callback may run the timer again.
				isRunning = false;
				Action call = callback;
				callback = null;

				if (call != null)
					call();
			}
		}

		public void Stop()
		{
			isRunning = false;
			callback = null;
		}
	}
}
