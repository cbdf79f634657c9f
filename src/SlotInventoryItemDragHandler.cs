/*
 * Lets a UI item be dragged with the pointer and snap back when it is not dropped elsewhere. On
 * drag start it records its position and parent, moves itself out of the layout onto an ancestor
 * three levels up, and stops blocking raycasts. On drag end it goes back to the old parent and
 * position unless something reparented it meanwhile.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SlotInventoryItemDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public static SlotInventoryItemDragHandler item;
    public int index;

    Transform startParent;
    Transform grandParent;

    Vector3 startPosition;

    void Start()
    {
        grandParent = this.transform.parent.parent.parent;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        item = this.gameObject.GetComponent<SlotInventoryItemDragHandler>();
        startPosition = this.transform.position; //auto return when not in inventory.
        startParent = this.transform.parent;
        // With raycast blocking off, drop targets under the dragged item receive the pointer.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        item.GetComponent<LayoutElement>().ignoreLayout = true;
        item.transform.SetParent(grandParent);
        transform.position = Input.mousePosition;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        //if you havent moved parents
        if (this.transform.parent == grandParent)
        {
            this.transform.SetParent(startParent);
        }

        //its gone back to original.
        if (this.transform.parent == startParent)
        {
            this.transform.position = startPosition;
        }

        item.GetComponent<LayoutElement>().ignoreLayout = false;
        item = null;
    }
}
