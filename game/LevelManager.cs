/*
 * Answers level unlock queries from SaveDataController, records newly unlocked levels and saves at
 * once, and holds the index of the level being played.
 */
using UnityEngine;

public static class LevelManager
{
    public static int currentLevelIndex = 0;

    public static bool IsLevelUnlocked(int index)
    {
        // Before save data is loaded, every level counts as unlocked.
        if(!SaveDataController.isInitialized)
        {
            return true;
        }

        return SaveDataController.unlockedLevelIndexes.Contains(index);
    }

    public static void SetLevelUnlocked(int index)
    {
        if (!IsLevelUnlocked(index))
        {
            SaveDataController.unlockedLevelIndexes.Add(index);
            SaveDataController.Save();
        }
    }

    public static bool ValidLevelCode(string enteredCode, int forLevelIndex)
    {
        // Compares only the code's second character with the first digit of the level index, so
        // level 3 accepts "x3yy"; a code shorter than two characters throws
        // IndexOutOfRangeException.
        return enteredCode[1] == forLevelIndex.ToString()[0];
    }
}
