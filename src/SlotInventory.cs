/*
 * Keeps the portal order the player sets by dragging items into numbered slots. Start sorts the
 * slots by name and takes the game logic's portal array. HasChanged writes each occupied slot's
 * number into that array, and BackHome hands the array back and closes the window.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class SlotInventory : MonoBehaviour,SlotIHasChanged
{
    [SerializeField]	
    private Transform slots;

    private SlotGameLogic slotLogic;
    private int[] portalIndices;
    private InventorySlots[] inventorySlots;

    void Start () 
	{
        Debug.Log("Start");
        slotLogic = GameObject.FindWithTag("GameController").GetComponent<SlotGameLogic>();
        inventorySlots = slots.GetComponentsInChildren<InventorySlots>();
        Array.Sort(inventorySlots, delegate (InventorySlots slot1, InventorySlots slot2) {
            return slot1.name.CompareTo(slot2.name);
        });
		portalIndices = slotLogic.portalIndices;
	}

    public void HasChanged()
    {
        foreach (InventorySlots slot in inventorySlots)
        {
            if (slot.item)
            {
                Debug.Log("slot.item.index" + slot.item.index);
                // Slot names must parse as integers, or Int32.Parse throws. For example, an item
                // with index 2 sitting in slot "5" makes portalIndices[2] equal 5.
                portalIndices[slot.item.index] = Int32.Parse(slot.name);
            }
        }
    }

    public void BackHome()
    {
        slotLogic.SetPortalIndex(portalIndices);
        slotLogic.ShowPortalSelectionWindow(false);
    }
}
