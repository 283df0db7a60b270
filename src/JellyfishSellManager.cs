/*
 * Keeps its own catch counts, keyed by the strings Common, Rare and Epic, and a coin total
 * starting at 10, separate from InventoryManager. When a collider tagged Player enters this
 * object's trigger, every count is sold and reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class JellyfishSellManager : MonoBehaviour
{
    private Dictionary<string, int> jellyfishCounts = new Dictionary<string, int>();
    private int totalCoins = 10;

    void Start()
    {
        jellyfishCounts["Common"] = 0;
        jellyfishCounts["Rare"] = 0;
        jellyfishCounts["Epic"] = 0;
    }

    // Call this when a jellyfish is caught
    public void AddJellyfish(string rarity)
    {
        // Keys are case-sensitive, so a name such as rare only logs a warning and is not counted.
        if (jellyfishCounts.ContainsKey(rarity))
        {
            jellyfishCounts[rarity]++;
            Debug.Log($"Caught a {rarity} jellyfish. Total now: {jellyfishCounts[rarity]}");
        }
        else
        {
            Debug.LogWarning("Invalid jellyfish rarity: " + rarity);
        }
    }

    // Call this to sell all jellyfish
    public void SellJellyfish()
    {
        // Prices are 1, 5 and 10 coins: 3 Common, 2 Rare and 1 Epic earn 3 + 10 + 10 = 23.
        int coinsEarned = (jellyfishCounts["Common"] * 1) +
                          (jellyfishCounts["Rare"] * 5) +
                          (jellyfishCounts["Epic"] * 10);

        totalCoins += coinsEarned;

        // Reset counts
        jellyfishCounts["Common"] = 0;
        jellyfishCounts["Rare"] = 0;
        jellyfishCounts["Epic"] = 0;

        Debug.Log($"You earned {coinsEarned} coins from selling jellyfish. Total coins: {totalCoins}");
    }

    // Get the current coin count
    public int GetTotalCoins()
    {
        return totalCoins;
    }

    // Detect when player enters the trigger area
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            SellJellyfish();
        }
    }
}
