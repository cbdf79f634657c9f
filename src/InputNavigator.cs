/*
 * Adds Tab navigation between UI selectables: Tab moves the selection to the next element below
 * and Shift+Tab to the one above, following each Selectable's navigation links.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InputNavigator : MonoBehaviour {

    EventSystem system;
    NetworkManager networkManager;
    // Use this for initialization
    void Start () {
        system = EventSystem.current;
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
    }
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKeyDown(KeyCode.Tab))
        {
            Selectable next = null;

            if (system.currentSelectedGameObject != null)
            {
                if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
                {
                    // FindSelectableOnUp and FindSelectableOnDown follow the element's navigation
                    // setup, so the order comes from layout or explicit links.
                    next = system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnUp();
                }
                else
                {
                    next = system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();
                }
            }

            if (next != null)
            {

                // An input field also gets a simulated pointer click, so it starts editing instead
                // of only being highlighted.
                InputField inputfield = next.GetComponent<InputField>();
                if (inputfield != null)
                {
                    inputfield.OnPointerClick(new PointerEventData(system));
                }

                system.SetSelectedGameObject(next.gameObject, new BaseEventData(system));

            }
            else
            {
                // When nothing is selected or there is no neighbour in that direction, the
                // selection goes to the first entry of Selectable.allSelectables.
                foreach (Selectable uiobject in Selectable.allSelectables)
                {
                    next = Selectable.allSelectables[0];
                }
                system.SetSelectedGameObject(next.gameObject, new BaseEventData(system));      
            }
        }
    }
}
