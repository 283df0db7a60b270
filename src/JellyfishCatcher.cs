using UnityEngine;

/// <summary>
/// A right click raycasts from the main camera and turns a hit Jellyfish into an inventory count.
/// </summary>
public class JellyfishCatcher : MonoBehaviour
{
    public InventoryManager inventory;
    public float catchRange = 100f;

    void Update()
    {
        // When player right-clicks
        if (Input.GetMouseButtonDown(1))  // 1 is right mouse button
        {
            // Cast a ray from the camera
            RaycastHit hit;
            // Needs a camera tagged MainCamera, otherwise Camera.main is null.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit, catchRange))
            {
                // Check if what we hit is a jellyfish
                Jellyfish jelly = hit.collider.GetComponent<Jellyfish>();
                // Only the collider that was hit is checked, so a Jellyfish script on a parent
                // object is not found.
                if (jelly != null)
                {
                    // Add to inventory
                    inventory.AddJellyfish(jelly.rarity);

                    // Remove jellyfish from scene
                    Destroy(jelly.gameObject);
                }
            }
        }
    }
}
