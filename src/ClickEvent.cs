using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

// This script needs to be attached to each and every button which requires double click.
// Attached buttons will need to invoke the calling script's method for subscriber. 

//Usage:
/*
#Add Click Event component to the buttons which need double click

#Select the buttons which need single or double click for mobile view

#Single click Event for single click

#Double click event for double click (for both mobile and desktop)


*/


public class ClickEvent : MonoBehaviour, IPointerClickHandler {
    public UnityEvent singleClick, doubleClick;
    // Subscribers of different events 
    public void OnPointerClick(PointerEventData eventData)
    {
        // Single click reacts only to the left button, while double click reacts to any button.
        // The first click of a double click still fires singleClick.
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            if (eventData.clickCount == 1) { singleClick.Invoke(); }
        }

        if (eventData.clickCount == 2) { doubleClick.Invoke(); }
    }
}
