/*
 * Records, for each draggable portal item's index, the number of the slot it sits in, and passes
 * that array to the game logic. Start collects the name-sorted slots and the logic's
 * portalIndices, slot drops call HasChanged, and BackHome sends the array back and closes the
 * selection window.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class Inventory : MonoBehaviour, IHasChanged
{
    [SerializeField] Transform slots;

    MSlotGameLogic slotLogic;
    InventorySlot[] inventorySlots;
    int[] portalIndices;

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("Start");
        slotLogic = GameObject.FindWithTag("GameController").GetComponent<MSlotGameLogic>();
        inventorySlots = slots.GetComponentsInChildren<InventorySlot>();
        // Sorting is by string comparison, so names "1", "2" and "10" order as "1", "10", "2".
        Array.Sort(inventorySlots, (InventorySlot slot1, InventorySlot slot2) => { return slot1.name.CompareTo(slot2.name); });
        portalIndices = slotLogic.portalIndices;
    }

    public void HasChanged()
    {
        foreach(var slot in inventorySlots)
        {
            if(slot.item)
            {            
                Debug.Log("slot.item.index" + slot.item.index);
                // Slot names must parse as integers: an item with index 2 in slot "4" sets
                // portalIndices[2] to 4.
                portalIndices[slot.item.index] = int.Parse(slot.name);
            }
        }
    }

    public void BackHome()
    {
        slotLogic.SetPortalIndex(portalIndices);
        slotLogic.ShowPortalSelectionWindow(false);
    }
}
