/*
 * Relays pointer clicks to UnityEvents assigned in the inspector: right clicks fire rightClick and
 * a click with a count of two fires doubleClick.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickEventHandler : MonoBehaviour, IPointerClickHandler
{
    public UnityEvent rightClick;
    public UnityEvent doubleClick;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            rightClick.Invoke();
        }

        // Checked independently of the button, so a right-button double click fires both events.
        if (eventData.clickCount == 2)
        {
            doubleClick.Invoke();
        }
    }
}
