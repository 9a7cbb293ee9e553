/*
 * Looks up the coin colour and material for the current level, finding the scene instance on first
 * use. The level index is clamped into each list's range. For example, index 12 with 10 colours
 * uses entry 9, and a negative index uses entry 0. Each list needs at least one entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelCoinColorController : MonoBehaviour
{
	private static LevelCoinColorController _INSTANCE;

	public List<Color> coinColors;
	public List<Material> coinMaterials;

	public static LevelCoinColorController INSTANCE
	{
		get
		{
			// Unity's null check also treats a destroyed instance as null, so a new search runs
			// after the instance is destroyed.
			if (_INSTANCE == null)
				_INSTANCE = FindObjectOfType<LevelCoinColorController>();

			return _INSTANCE;
		}
	}

	public static Color GetCoinColor()
	{
		int clampedIndex = Mathf.Clamp(LevelManager.currentLevelIndex, 0, INSTANCE.coinColors.Count - 1);
		return INSTANCE.coinColors[clampedIndex];
	}

	public static Material GetCoinMaterial()
	{
		int clampedIndex = Mathf.Clamp(LevelManager.currentLevelIndex, 0, INSTANCE.coinMaterials.Count - 1);
		return INSTANCE.coinMaterials[clampedIndex];
	}
}
