using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds per-rarity catch counts and the coin total that both coin labels display.
/// </summary>
public class InventoryManager : MonoBehaviour
{
    // Track jellyfish by rarity
    public Dictionary<JellyfishRarity, int> jellyfishCounts = new Dictionary<JellyfishRarity, int>();
    
    // Total coins the player has
    public int totalCoins;
    
    void Awake()
    {
        // Initialize the dictionary
        InitializeInventory();
    }
    
    private void InitializeInventory()
    {
        // Initialize counts for each rarity
        foreach (JellyfishRarity rarity in System.Enum.GetValues(typeof(JellyfishRarity)))
        {
            // Every enum value gets a key here, so SellAllJellyfish can index Common, Rare and
            // Epic without missing-key errors.
            jellyfishCounts[rarity] = 0;
        }
    }
    
    // Call this when a jellyfish is caught
    public void AddJellyfish(JellyfishRarity rarity)
    {
        if (jellyfishCounts.ContainsKey(rarity))
        {
            jellyfishCounts[rarity]++;
            Debug.Log($"Caught a {rarity} jellyfish. Total now: {jellyfishCounts[rarity]}");
        }
        else
        {
            Debug.LogWarning($"Rarity {rarity} not found in inventory!");
        }
    }
    
    // Call this to sell all jellyfish
public int SellAllJellyfish()
{
    // Assumes the dictionary still holds these three keys; removing one from the enum would make
    // these lookups throw.
    Debug.Log($"Jellyfish counts before selling: Common = {jellyfishCounts[JellyfishRarity.Common]}, " +
              $"Rare = {jellyfishCounts[JellyfishRarity.Rare]}, " +
              $"Epic = {jellyfishCounts[JellyfishRarity.Epic]}");
    
    // Calculate coins based on what's in the inventory
    int coins = (jellyfishCounts[JellyfishRarity.Common] * 1);
                
                // Prices are 1, 5 and 10 coins; for example 3 Common, 2 Rare and 1 Epic sell for 3
                // + 10 + 10 = 23.
                coins += (jellyfishCounts[JellyfishRarity.Rare] * 5);
                
                coins += (jellyfishCounts[JellyfishRarity.Epic] * 10);
    
    // Reset all jellyfish counts
    foreach (JellyfishRarity rarity in new List<JellyfishRarity>(jellyfishCounts.Keys))
    {
        jellyfishCounts[rarity] = 0;
    }
    
    // Don't reset totalCoins - it needs to persist between sales!
    totalCoins += coins;
    
    Debug.Log($"AFTER SELLING - Total coins: {totalCoins}, Added this time: {coins}");
    
    // Returns only this sale's earnings, not the running total.
    return coins;
}
    // Get the current coin count
    public int GetTotalCoins()
    {
        return totalCoins;
    }
}
