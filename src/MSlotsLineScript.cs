using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// This script mannage the behavior of an Slot Line, related to the selection with the mouse.
/// When the player point the mouse over the line, turn on the line circles and such.
/// Attach it to GO "Line" prefab.
/// </summary>

public class MSlotsLineScript : MonoBehaviour
{
    //---- Fields ----

    public Text label;

    public Image MO_Circle;
    public Image MO_Line;

    /// <summary>
    /// The circle and line highlight show together while hovered and hide together otherwise.
    /// </summary>
    public void OnMouseHover(bool hover)
    {
        MO_Circle.enabled = hover;
        MO_Line.enabled = hover;
    }
}
