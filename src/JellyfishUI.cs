using UnityEngine;
using TMPro;

/// <summary>
/// Live coin and jellyfish stats view; rebuilds its text every frame from InventoryManager, so it
/// never caches counts of its own.
/// </summary>
public class JellyfishUI : MonoBehaviour
{
    public InventoryManager inventory; // Reference to Inventory Manager
    public TextMeshProUGUI jellyfishStatsText; // UI text for stats display

    void Start()
    {
        if (inventory == null)
        {
            inventory = FindObjectOfType<InventoryManager>();
        }
        
        // Keep the UI hidden at start
        if (jellyfishStatsText != null)
        {
            // Hidden until ShowStatsUI is called; Update keeps filling the text even while it is
            // hidden.
            jellyfishStatsText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// OnEnable can run before Start, so inventory may still be unset here; UpdateStatsDisplay then
    /// looks it up itself.
    /// </summary>
    void OnEnable()
    {
        // When menu opens, force immediate UI update with fresh data
        ForceUpdateUI();
    }

    void Update()
    {
        // Always update when menu is open to ensure fresh data
        UpdateStatsDisplay();
    }

    void UpdateStatsDisplay()
    {
        // Retries the lookup each frame, so an InventoryManager that appears later is still picked
        // up.
        if (inventory == null)
        {
            inventory = FindObjectOfType<InventoryManager>();
            if (inventory == null) return; // Still null, exit
        }

        // Still need the text reference
        if (jellyfishStatsText == null) return;

        // Get fresh counts directly from inventory
        string statsText = $"<b>Coins:</b> {inventory.totalCoins}\n" +
                          $"<b>Common:</b> {inventory.jellyfishCounts[JellyfishRarity.Common]}\n" +
                          $"<b>Rare:</b> {inventory.jellyfishCounts[JellyfishRarity.Rare]}\n" +
                          $"<b>Epic:</b> {inventory.jellyfishCounts[JellyfishRarity.Epic]}";

        // The dictionary indexer throws if a rarity key is missing, so jellyfishCounts must hold
        // all three rarities.
        jellyfishStatsText.text = statsText;
    }
    
    // Shows the stats UI
    public void ShowStatsUI()
    {
        if (jellyfishStatsText != null)
        {
            jellyfishStatsText.gameObject.SetActive(true);
        }
    }
    
    // Force update immediately (useful when menu opens)
    public void ForceUpdateUI()
    {
        UpdateStatsDisplay();
    }
    
    // For when selling jellyfish to keep system in sync
    public void UpdateCoinsAfterSale(int newCoinAmount)
    {
        if (inventory != null)
        {
            // Overwrites the inventory total rather than adding, so pass the full new amount, not
            // the coins earned.
            inventory.totalCoins = newCoinAmount;
            UpdateStatsDisplay();
        }
    }
}
