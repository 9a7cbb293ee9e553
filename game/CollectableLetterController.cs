using System;
using UnityEngine;

/// <summary>
/// A pickable gold letter: fills the saved letter progress in order; a full row gives 100
/// diamonds and starts over.
/// </summary>
public class CollectableLetterController : WorldObjectController
{
	public static event Action<int> onLetterCollected;
	public static event Action onLetterAllCollected;

	public int allCollectedReward = 100;

	public override void OnReceiveHit()
	{
		base.OnReceiveHit();

		bool[] _progress = SaveDataController.collectLetterProgress;
		int _index = Array.IndexOf(_progress, false);
		_progress[_index] = true;

		// Fired before a full row is cleared, so listeners still see every letter collected.
		onLetterCollected?.Invoke(_index);

		if (Array.IndexOf(_progress, false) < 0)
		{
			SaveDataController.coins += allCollectedReward;
			Array.Clear(_progress, 0, _progress.Length);
			onLetterAllCollected?.Invoke();
		}

		SaveDataController.Save();
	}
}
