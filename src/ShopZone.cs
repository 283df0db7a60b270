/*
 * Opens the scene's ShopManager when a collider tagged Player enters this trigger and closes it
 * when that collider leaves.
 */
using UnityEngine;

public class ShopZone : MonoBehaviour
{
    private ShopManager shopManager;

    /// <summary>
    /// The manager is looked up once here; if none exists, both trigger handlers do nothing.
    /// </summary>
    void Start()
    {
        // Find the shop manager
        shopManager = FindObjectOfType<ShopManager>();
        if (shopManager == null)
        {
            Debug.LogError("No ShopManager found in scene!");
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && shopManager != null)
        {
            shopManager.OpenShop();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") && shopManager != null)
        {
            shopManager.CloseShop();
        }
    }
}
