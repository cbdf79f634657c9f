/*
 * Acts as a drop target that reparents the currently dragged item under itself, only while it
 * holds no item child, and then notifies SlotIHasChanged handlers up its hierarchy.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InventorySlots : MonoBehaviour, IDropHandler
{
	public InventoryItemDragHandler item{
		get{
			if (transform.childCount > 0) {
				return GetComponentInChildren<InventoryItemDragHandler> ();
				}
			return null;
			}
		}

    public void OnDrop(PointerEventData eventData)
    {

        if (!item) {

			InventoryItemDragHandler.item.transform.SetParent (transform);

			ExecuteEvents.ExecuteHierarchy<SlotIHasChanged> (gameObject, null, (x, y) => x.HasChanged ());
			}
		}
	}
