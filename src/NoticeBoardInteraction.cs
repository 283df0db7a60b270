/*
 * Toggles an instructions panel when the player left-clicks this object, by casting a ray from the
 * main camera through the cursor on each frame a click starts.
 */
using UnityEngine;

public class NoticeBoardInteraction : MonoBehaviour
{
    public GameObject instructionsPanel;

    void Update()
    {
        if (Input.GetMouseButtonDown(0)) // Detect left mouse click
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                // Only the nearest collider along the ray counts, so anything in front of the
                // board blocks the click.
                if (hit.transform == transform) // Ensure only this board is clicked
                {
                    TogglePanel();
                }
            }
        }
    }

    public void TogglePanel()
    {
        if (instructionsPanel != null)
        {
            instructionsPanel.SetActive(!instructionsPanel.activeSelf);
        }
    }
}
