/*
 * Marks the player as underwater while inside this trigger by setting a flag on an
 * UnderwaterTriggerEffect. That component is taken from the main camera at Start, or added to it
 * if missing.
 */
using UnityEngine;

public class WaterTrigger : MonoBehaviour
{
    private UnderwaterTriggerEffect underwaterEffect;

    private void Start()
    {
        // Find the underwater effect on the main camera
        Camera mainCamera = Camera.main;
        // Camera.main is null when no camera is tagged MainCamera; the effect then stays null and
        // both trigger handlers do nothing.
        if (mainCamera != null)
        {
            underwaterEffect = mainCamera.GetComponent<UnderwaterTriggerEffect>();
            if (underwaterEffect == null)
            {
                Debug.LogWarning("No UnderwaterTriggerEffect script found on main camera. Adding one.");
                // An added component records the current fog and camera position in its own Start
                // as the normal state.
                underwaterEffect = mainCamera.gameObject.AddComponent<UnderwaterTriggerEffect>();
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Check if player entered water
        if (other.CompareTag("Player"))
        {
            if (underwaterEffect != null)
            {
                underwaterEffect.SetUnderwater(true);
                Debug.Log("Player entered water area");
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Check if player exited water
        if (other.CompareTag("Player"))
        {
            if (underwaterEffect != null)
            {
                underwaterEffect.SetUnderwater(false);
                Debug.Log("Player exited water area");
            }
        }
    }
}
