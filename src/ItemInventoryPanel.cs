/*
 * Fills a seven-slot grid from the player's inventory, showing only craftable or only
 * non-craftable items depending on craftItems; Dispose destroys the slots.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemInventoryPanel : MonoBehaviour
{
    public bool craftItems;
    public List<InventorySlot> slots;
    public GridLayoutGroup slotGrid;
    public void Sync()
    {
        var items = new List<Item>();
        foreach (var invItem in GameManager.instance.player.inventory.InventoryItems)
        {
            if(craftItems)
            {
                if (invItem.IsCraftable)
                {
                    items.Add(invItem);
                }
            }
            else
            {
                if (!invItem.IsCraftable)
                {
                    items.Add(invItem);
                }
            }
            
        }

        // Exactly seven slots are made each time: each is cleared first and filled when an item
        // exists at its index, so items after the seventh are not shown.
        for (int k = 0; k < 7; k++)
        {
            var slot = Instantiate(GameManager.instance.inventorySlot);
            slot.transform.parent = slotGrid.transform;
            slot.transform.localScale = Vector3.one;
            slot.Sync();
            if (items.Count - 1 >= k) slot.Sync(items[k]);
            // Slots accumulate in the list, so Dispose must run before the next Sync.
            slots.Add(slot);
        }
    }

    void Update()
    {

    }
    public void Dispose()
    {
        foreach (var slot in slots)
        {
            if(slot != null) Destroy(slot.gameObject);
        }
        slots = new List<InventorySlot>();
}
}
