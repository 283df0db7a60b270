/*
 * Runs a one-item shop. The panel shows the player's coins and enables the harpoon button only
 * when the player can afford it. A purchase deducts the price from the shared InventoryManager,
 * refreshes the shop and the CoinCounter, and enables PlayerHarpoon. OpenShop and CloseShop work
 * as a pair, with wasLocked carrying the cursor lock state from opening to closing.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShopManager : MonoBehaviour
{
    [Header("Items")]
    public int harpoonPrice = 20;

    [Header("Shop UI")]
    public GameObject shopPanel;
    public TextMeshProUGUI playerCoinsText;
    public Button buyHarpoonButton;
    public TextMeshProUGUI harpoonPriceText;

    private InventoryManager inventory;
    private CoinCounter coinCounter;
    private bool wasLocked = false;

    void Start()
    {
        inventory = FindObjectOfType<InventoryManager>();
        coinCounter = FindObjectOfType<CoinCounter>();

        if (harpoonPriceText != null)
        {
            harpoonPriceText.text = harpoonPrice.ToString();
        }

        if (buyHarpoonButton != null)
        {
            buyHarpoonButton.onClick.AddListener(BuyHarpoon);
        }

        // The panel is hidden at start, so it appears only through OpenShop.
        if (shopPanel != null)
        {
            shopPanel.SetActive(false);
        }
    }

    public void OpenShop()
    {
        // Store current cursor state
        wasLocked = Cursor.lockState == CursorLockMode.Locked;
        
        // Enable cursor for UI interaction
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        
        shopPanel.SetActive(true);
        UpdateShopUI();
        
        Debug.Log("Shop opened - cursor unlocked");
    }

    public void CloseShop()
    {
        shopPanel.SetActive(false);
        
        // Restore previous cursor state
        Cursor.lockState = wasLocked ? CursorLockMode.Locked : CursorLockMode.None;
        Cursor.visible = !wasLocked;
        
        Debug.Log("Shop closed - cursor restored");
    }

    public void UpdateShopUI()
    {
        // If either the inventory or the coins text is missing, nothing updates, including the
        // button state.
        if (inventory != null && playerCoinsText != null)
        {
            playerCoinsText.text = "YOUR COINS: " + inventory.totalCoins;

            // Disable button if player can't afford it
            if (buyHarpoonButton != null)
            {
                // With the default price of 20, 19 coins disable the button and 20 enable it.
                buyHarpoonButton.interactable = inventory.totalCoins >= harpoonPrice;
            }
        }
    }

    /// <summary>
    /// This method is public, so other code can call it as well as the button. Affordability is
    /// checked again here rather than trusting the button state.
    /// </summary>
    public void BuyHarpoon()
    {
        if (inventory == null)
        {
            inventory = FindObjectOfType<InventoryManager>();
            if (inventory == null)
            {
                Debug.LogError("No InventoryManager found!");
                return;
            }
        }

        if (coinCounter == null)
        {
            coinCounter = FindObjectOfType<CoinCounter>();
        }

        if (inventory.totalCoins >= harpoonPrice)
        {
            // For example, 35 coins leave 15. Each purchase deducts the price, even when the
            // harpoon is already enabled.
            inventory.totalCoins -= harpoonPrice;
            UpdateShopUI();

            // Update coin counter
            if (coinCounter != null)
            {
                coinCounter.UpdateCoinDisplay();
            }

            // Enable harpoon on player
            PlayerHarpoon harpoonComponent = FindObjectOfType<PlayerHarpoon>();
            if (harpoonComponent != null)
            {
                harpoonComponent.EnableHarpoon();
                Debug.Log("Harpoon enabled on player!");
            }
            else
            {
                Debug.LogWarning("No PlayerHarpoon component found on player!");
            }

            Debug.Log("Harpoon purchased successfully! Remaining coins: " + inventory.totalCoins);
        }
        else
        {
            Debug.Log("Not enough coins to buy harpoon! Need: " + harpoonPrice + ", Have: " + inventory.totalCoins);
        }
    }
}
