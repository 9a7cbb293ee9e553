/*
 * Keeps progress in static fields and copies it to and from PlayerPrefs, one key per field. Lists
 * and arrays are stored as comma-separated integers, which ReadList turns back into numbers. Load
 * fills the fixed-length arrays in place: missing entries become 0 or false, and extra ones are
 * ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's progress, kept in PlayerPrefs. Load is called once at start by LauncherController.
/// </summary>
public static class SaveDataController
{
	public static bool isInitialized;

	public static int coins;
	public static int activeHatId;
	public static List<int> purchasedHatIds = new List<int>();
	public static List<int> unlockedLevelIndexes = new List<int>();
	public static int[] levelHighscores = new int[10];
	public static bool[] collectLetterProgress = new bool[5];
	public static bool tutorialDone;

	public static void Load()
	{
		// A new player has no coins, wears the free hat 0 and has only level 0 unlocked.
		coins = PlayerPrefs.GetInt("coins", 0);
		activeHatId = PlayerPrefs.GetInt("activeHatId", 0);
		purchasedHatIds = ReadList(PlayerPrefs.GetString("purchasedHatIds", "0"));
		unlockedLevelIndexes = ReadList(PlayerPrefs.GetString("unlockedLevelIndexes", "0"));

		List<int> highscores = ReadList(PlayerPrefs.GetString("levelHighscores", ""));
		// The array is filled in place, not replaced, so references held elsewhere stay valid. For
		// example, "5,7" gives 5, 7 and then eight zeros.
		for (int i = 0; i < levelHighscores.Length; i++)
			levelHighscores[i] = i < highscores.Count ? highscores[i] : 0;

		List<int> letters = ReadList(PlayerPrefs.GetString("collectLetterProgress", ""));
		for (int i = 0; i < collectLetterProgress.Length; i++)
			collectLetterProgress[i] = i < letters.Count && letters[i] == 1;

		tutorialDone = PlayerPrefs.GetInt("tutorialDone", 0) == 1;
		isInitialized = true;
	}

	public static void Save()
	{
		PlayerPrefs.SetInt("coins", coins);
		PlayerPrefs.SetInt("activeHatId", activeHatId);
		PlayerPrefs.SetString("purchasedHatIds", string.Join(",", purchasedHatIds));
		PlayerPrefs.SetString("unlockedLevelIndexes", string.Join(",", unlockedLevelIndexes));
		PlayerPrefs.SetString("levelHighscores", string.Join(",", levelHighscores));

		int[] letters = new int[collectLetterProgress.Length];
		for (int i = 0; i < letters.Length; i++)
			letters[i] = collectLetterProgress[i] ? 1 : 0;
		PlayerPrefs.SetString("collectLetterProgress", string.Join(",", letters));

		PlayerPrefs.SetInt("tutorialDone", tutorialDone ? 1 : 0);
		PlayerPrefs.Save();
	}

	static List<int> ReadList(string value)
	{
		List<int> list = new List<int>();
		// An empty string would fail in int.Parse, so it gives an empty list instead; "0,3" gives
		// [0, 3].
		if (value.Length == 0)
			return list;

		foreach (string part in value.Split(','))
			list.Add(int.Parse(part));
		return list;
	}
}
