/*
 * Turns right-button pointer clicks on this UI object into a UnityEvent that can be wired in the
 * Inspector.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class RightClick : MonoBehaviour, IPointerClickHandler
{
    public UnityEvent rightClick;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            // Left and middle clicks never reach these listeners.
            rightClick.Invoke();
        }
    }
}
