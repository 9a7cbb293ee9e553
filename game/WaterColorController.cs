using System.Collections.Generic;
using UnityEngine;

public class WaterColorController : MonoBehaviour
{
	private static WaterColorController _INSTANCE;

	public List<Color> waterColors;

	public static WaterColorController INSTANCE
	{
		get
		{
			if (_INSTANCE == null)
				_INSTANCE = FindObjectOfType<WaterColorController>();

			return _INSTANCE;
		}
	}

	/// <summary>
	/// The level's water colour; levels beyond the list reuse the last one.
	/// </summary>
	public static Color GetWaterEffectColor()
	{
		int clampedIndex = Mathf.Clamp(LevelManager.currentLevelIndex, 0, INSTANCE.waterColors.Count - 1);
		return INSTANCE.waterColors[clampedIndex];
	}
}
