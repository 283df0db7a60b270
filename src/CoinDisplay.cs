/*
 * Shows the InventoryManager's coin total as text and rewrites it every frame; the manager is
 * found by a scene-wide search in Start, and searched for again each frame while none exists.
 */
using UnityEngine;
using TMPro;

public class CoinDisplay : MonoBehaviour
{
    public TextMeshProUGUI coinText;
    private InventoryManager inventory;

    void Start()
    {
        inventory = FindObjectOfType<InventoryManager>();
        UpdateCoinDisplay();
    }

    void Update()
    {
        UpdateCoinDisplay();
    }
    
    public void UpdateCoinDisplay()
    {
        if (inventory == null)
        {
            inventory = FindObjectOfType<InventoryManager>();
            if (inventory == null)
            {
                return; // Exit if still null
            }
        }
        
        if (coinText != null)
        {
            coinText.text = "Coins: " + inventory.totalCoins;
        }
    }
}
