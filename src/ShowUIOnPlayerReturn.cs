using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a UI element when the player enters this trigger; nothing here hides it again.
/// </summary>
public class ShowUIOnPlayerReturn : MonoBehaviour
{
    public GameObject uiToShow; // Assign your UI element in the Inspector

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player")) // Ensure the PlayerReturn object has the "Player" tag
        {
            // uiToShow must be assigned in the inspector or this throws on entry.
            uiToShow.SetActive(true); // Show the UI element
        }
    }
}
