/*
 * Keeps static tallies for one run: a money total and the ids of collected special objects, shared
 * without an instance. Reset must run before any special object is collected, since that is where
 * the list is created; PlayerController.Awake calls it. Coins and special objects both add their
 * CoinValue to the same total, and special ids are appended in order, duplicates included.
 * PersistCollectedSpecialObjects writes the medals and pictograms to PlayerStatus for the current
 * world and level, and the Collected queries scan the same list.
 */
using System.Collections.Generic;

public class PlayerRunStatus
{
    private static int collectedCoins = 0;
    /// <summary>
    /// Null until Reset runs, so adding or scanning before then would dereference null.
    /// </summary>
    private static List<SpecialCollectibleItemId> collectedSpecialObjects;

    public static void Reset()
    {
        collectedCoins = 0;
        collectedSpecialObjects = new List<SpecialCollectibleItemId>();
    }

    public static void OnCollectCoin(NormalCoin coin)
    {
        // A coin with CoinValue 5 raises the total by 5.
        collectedCoins += coin.CoinValue;
    }

    public static void OnCollectSpecialObject(SpecialCollectibleObject specialObject)
    {
        collectedCoins += specialObject.CoinValue;
        collectedSpecialObjects.Add(specialObject.Id);
    }

    public static int GetMoneyAmount()
    {
        return collectedCoins;
    }

    public static void PersistCollectedSpecialObjects()
    {
        foreach (var specialObject in collectedSpecialObjects)
        {
            // Every id that is neither medal is recorded as a pictogram, and duplicates just set
            // the same flag again.
            if(specialObject == SpecialCollectibleItemId.TOM_GOLD_MEDAL)
            {
                PlayerStatus.SetCollectedGoldMedal(PlayerStatus.GetCurrentWorld(), PlayerStatus.GetCurrentLevel(), true);
            }else if(specialObject == SpecialCollectibleItemId.TOM_BRONZE_MEDAL)
            {
                PlayerStatus.SetCollectedBronzeMedal(PlayerStatus.GetCurrentWorld(), PlayerStatus.GetCurrentLevel(), true);
            }
            else
            {
                PlayerStatus.SetCollectedPictogram(PlayerStatus.GetCurrentWorld(), PlayerStatus.GetCurrentLevel(), true);
            }
        }
    }

    public static bool CollectedGoldMedal()
    {
        foreach (var specialObject in collectedSpecialObjects)
        {
            if (specialObject == SpecialCollectibleItemId.TOM_GOLD_MEDAL)
            {
                return true;
            }
        }
        return false;
    }

    public static bool CollectedBronzeMedal()
    {
        foreach (var specialObject in collectedSpecialObjects)
        {
            if (specialObject == SpecialCollectibleItemId.TOM_BRONZE_MEDAL)
            {
                return true;
            }
        }
        return false;
    }

    public static bool CollectedPictogram()
    {
        foreach (var specialObject in collectedSpecialObjects)
        {
            // True as soon as any id other than the two medals is found, and false for an empty
            // list.
            if (specialObject != SpecialCollectibleItemId.TOM_BRONZE_MEDAL && specialObject != SpecialCollectibleItemId.TOM_GOLD_MEDAL)
            {
                return true;
            }
        }
        return false;
    }
}
