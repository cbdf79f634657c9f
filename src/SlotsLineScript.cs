/*
 * Turns a payline's circle and line highlight images on or off together for pointer hover.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotsLineScript : MonoBehaviour
{
    public Text label;
    public Image MO_Circle;
    public Image MO_Line;

    public void OnMouseHover(bool hover)
    {
        MO_Circle.enabled = hover;
        MO_Line.enabled = hover;
    }
}
