/*
 * Makes a UI item draggable. OnBeginDrag stores its parent and position, moves it to the ancestor
 * three levels up so the layout no longer places it, and exposes it through the static item for
 * InventorySlot.OnDrop. OnEndDrag restores the original parent and position unless a slot took it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InventoryItemDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Holds the single item being dragged; set when a drag begins and cleared when it ends.
    /// </summary>
    public static InventoryItemDragHandler item;
    public int index;
    Transform startParent, grandParent;
    Vector3 startPosition;

    private void Start()
    {
        grandParent = transform.parent.parent.parent;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        item = gameObject.GetComponent<InventoryItemDragHandler>();
        startPosition = transform.position;
        startParent = transform.parent;
        // Raycasts must pass through the dragged item so the slot under the pointer receives the
        // drop.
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

        // Still being under grandParent means no slot reparented the item during the drop.
        if (transform.parent == grandParent)
        {
            transform.SetParent(startParent);
        }

        if (transform.parent == startParent)
        {
            transform.position = startPosition;
        }

        item.GetComponent<LayoutElement>().ignoreLayout = false;

        item = null;
    }
}
