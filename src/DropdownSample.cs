/*
 * Writes the two dropdowns' selected indices to a text label when the button handler runs, or an
 * error if the placeholder dropdown has no selection.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

public class DropdownSample : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;
    [SerializeField]
    private TMP_Dropdown dropdownWithoutPlaceholder;
    [SerializeField]
    private TMP_Dropdown dropdownWithPlaceholder;

    #region TEXTMESHPRO_DROPDOWN_EVENTS_AND_CALLBACKS
    public void OnButtonClick()
    {
        // Only the placeholder dropdown is checked, where -1 means no choice; e.g. indices 2 and 0
        // print "2 - 0".
        text.text = dropdownWithPlaceholder.value > -1 ? "Selected values:\n" + dropdownWithoutPlaceholder.value + " - " + dropdownWithPlaceholder.value : "Error: Please make a selection";
    }
    #endregion
}
