/*
 * When a collider tagged Player enters this trigger, sells all jellyfish through the scene's
 * InventoryManager and then asks the CoinCounter to refresh its display.
 */
using UnityEngine;

public class SellZone : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        // Check if there's a null reference issue
        if (other == null)
        {
            return;
        }
        
        Debug.Log("Entered SellZone: " + other.CompareTag("Player"));
        if (other.CompareTag("Player"))
        {
            // Get the InventoryManager
            InventoryManager inventory = UnityEngine.Object.FindObjectOfType<InventoryManager>();
            if (inventory != null)
            {
                // The returned value is the coins from this sale alone, and totalCoins is logged
                // separately as the running total. Every new entry into the zone sells again.
                int coinsGained = inventory.SellAllJellyfish();
                Debug.Log("You earned: " + coinsGained + " coins! Total now: " + inventory.totalCoins);

                // Find CoinCounter and update the display
                CoinCounter coinCounter = UnityEngine.Object.FindObjectOfType<CoinCounter>();
                if (coinCounter != null)
                {
                    coinCounter.UpdateCoinDisplay();
                    Debug.Log("Called UpdateCoinDisplay on CoinCounter");
                }
                else
                {
                    Debug.LogError("CoinCounter not found in scene!");
                }
            }
            else
            {
                Debug.LogWarning("No InventoryManager found in scene!");
            }
        }
    }
}
