using UnityEngine;
using TMPro;

/// <summary>
/// Writes the InventoryManager coin total to a text label; the static Instance lets other scripts
/// ask for a refresh.
/// </summary>
public class CoinCounter : MonoBehaviour
{
    public static CoinCounter Instance;
    public TextMeshProUGUI coinText;
    
    private InventoryManager inventoryManager;

    void Awake()
    {
        // The last CoinCounter to wake overwrites Instance, so only one should exist per scene.
        Instance = this;
    }

    void Start()
    {
        // Find the inventory manager at startup
        inventoryManager = FindObjectOfType<InventoryManager>();
        
        // Initial update
        UpdateCoinDisplay();
    }
    
    public void UpdateCoinDisplay()
    {
        // Make sure we have the right inventory manager
        if (inventoryManager == null)
        {
            // Retried lazily in case the InventoryManager did not exist yet when Start ran.
            inventoryManager = FindObjectOfType<InventoryManager>();
            if (inventoryManager == null)
            {
                Debug.LogError("No InventoryManager found in scene!");
                return; // Exit if still null
            }
        }
        
        // Update the display
        if (coinText != null)
        {
            coinText.text = "COINS: " + inventoryManager.totalCoins;
            Debug.Log("Updated coin text to: " + coinText.text);
        }
        else
        {
            Debug.LogError("Coin Text reference is missing!");
        }
    }
}
