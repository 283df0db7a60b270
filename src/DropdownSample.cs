/*
 * Shows the two dropdowns' selected indices in a text label when a button is clicked, or an error
 * if the placeholder dropdown has no selection.
 */
using UnityEngine;
using TMPro;

public class DropdownSample : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI text;

    [SerializeField] TMP_Dropdown dropdownWithoutPlaceholder;
    [SerializeField] TMP_Dropdown dropdownWithPlaceholder;

    public void OnButtonClick()
    {
        // A value of -1 counts as no selection; only the placeholder dropdown is checked.
        text.text = dropdownWithPlaceholder.value > -1 ? 
        "Selected values:\n"
        + dropdownWithoutPlaceholder.value.ToString() + " - " 
        + dropdownWithPlaceholder.value.ToString() : 
        "Error: Please make a selection";
    }
}
