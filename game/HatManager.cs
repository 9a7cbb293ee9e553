/*
 * Tracks bought hats as ids in SaveDataController.purchasedHatIds; SetHatPurchased adds an id only
 * when absent, so the list never holds duplicates.
 */
using UnityEngine;

public static class HatManager
{
    public static bool IsHatPurchased(int id)
    {
        return SaveDataController.purchasedHatIds.Contains(id);
    }

    public static void SetHatPurchased(int id)
    {
        if (!IsHatPurchased(id))
        {
            SaveDataController.purchasedHatIds.Add(id);
        }
    }
}
