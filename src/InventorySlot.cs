/*
 * A drop target holding at most one item: item returns the first drag handler among its
 * descendants, or null when it has no children. OnDrop accepts the dragged item only when the slot
 * is empty, then calls HasChanged on the first object up the hierarchy that implements
 * IHasChanged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InventorySlot : MonoBehaviour, IDropHandler
{
    public InventoryItemDragHandler item
    {
        get
        {
            if (transform.childCount > 0)
            {
                return transform.GetComponentInChildren<InventoryItemDragHandler>();
            }
            return null;
        }
    }

    public void OnDrop(PointerEventData eventData)
    {
        if (!item)
        {
            InventoryItemDragHandler.item.transform.SetParent(transform);           
            ExecuteEvents.ExecuteHierarchy<IHasChanged>(gameObject, null, (x, y) => x.HasChanged());           
        }
    }
}
