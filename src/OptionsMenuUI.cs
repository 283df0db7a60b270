/*
 * Shows or hides the assigned options panel, for UI buttons to call.
 */
using UnityEngine;

public class OptionsMenuUI : MonoBehaviour
{
    public GameObject optionsPanel;

    public void OpenOptions()
    {
        optionsPanel.SetActive(true);
    }

    public void CloseOptions()
    {
        optionsPanel.SetActive(false);
    }
}
