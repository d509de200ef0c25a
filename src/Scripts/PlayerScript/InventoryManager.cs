/*
 * Nine-slot inventory where empty slots are null; adding tops up same-item stacks to maxStack
 * before opening empty slots.
 */
using System;
using UnityEngine;

public class InventoryItem
{
    public ItemSO itemData;
    public int quantity;
}

public class InventoryManager : MonoBehaviour
{
    [Header("Slots")]
    public InventoryItem[] slots = new InventoryItem[9];
    public int selectedSlot;

    public InventoryItem GetSelectedItem()
    {
        return slots[selectedSlot];
    }

    public void AddItem(ItemSO item, int quantity)
    {
        foreach (var slot in slots)
        {
            if (slot != null && slot.itemData == item)
                quantity -= FillStack(slot, quantity);
        }

        // Example with maxStack 20: adding 25 to no stack gives a new slot of 20 and then one of
        // 5; what no slot can take is dropped silently.
        for (int i = 0; i < slots.Length && quantity > 0; i++)
        {
            if (slots[i] != null) continue;
            slots[i] = new InventoryItem { itemData = item };
            quantity -= FillStack(slots[i], quantity);
        }
    }

    private int FillStack(InventoryItem slot, int quantity)
    {
        int added = Math.Min(quantity, slot.itemData.maxStack - slot.quantity);
        slot.quantity += added;
        return added;
    }
}
