/*
 * A weight-limited item list. AddItem stacks units onto an existing entry or onto a copy of the
 * register item, one unit at a time while HasPlace allows, and returns how many did not fit.
 * RemoveItem lowers a stack and drops every entry left empty, and HasItem checks a single entry
 * for a count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
    public List<Item> InventoryItems;
    public int WeightLimit = 100;
    public int SlotCount = 10;

    protected GameObject gui;

    public virtual void Start()
    {

    }

    void Update()
    {

    }

    public virtual void TriggerInventoryPanel(bool crafting)
    {
    }

    public void CloseInventory()
    {
        Destroy(this.gui);
    }

    public int AddItem(string name, int count = 1)
    {
        // Example: limit 100, 98 used, weight 1 and count 5 stacks 2 units and returns 3; a name
        // missing from both lists returns the full count.
        var remaining = count;
        foreach (var invItem in InventoryItems)
        {
            if (invItem.Name == name)
            {
                for (int i = 0; i < count; i++)
                {
                    if (HasPlace(invItem.Weight))
                    {
                        invItem.Stack++;
                        remaining--;
                    }
                }

                return remaining;
            }
        }

        foreach (var regItem in InventoryManager.ItemRegister)
        {
            if (regItem.Name == name)
            {
                // Instantiate copies the register asset, so stack changes never touch the shared
                // ScriptableObject.
                var item = Instantiate(regItem);
                item.Stack = 0;
                // Added before filling, so HasPlace counts the units already stacked; added even
                // when nothing fits, which leaves an entry with Stack 0.
                InventoryItems.Add(item);
                for (int i = 0; i < count; i++)
                {
                    if (HasPlace(item.Weight))
                    {
                        item.Stack++;
                        remaining--;
                    }
                }

                return remaining;
            }
        }
        return remaining;
    }

    public void RemoveItem(string name, int count = 1)
    {
        var result = new List<Item>();
        foreach (var item in InventoryItems)
        {
            if (item.Name == name)
            {
                // Clamped at 0; the new list then leaves out every entry at 0, whatever its name.
                item.Stack = Mathf.Max(item.Stack - count, 0);
            }
            if (item.Stack > 0)
            {
                result.Add(item);
            }
        }
        this.InventoryItems = result;
    }

    public bool HasItem(string name, int count = 1)
    {
        foreach (var item in InventoryItems)
        {
            // Counts are not summed across entries with the same name.
            if (name == item.Name && count <= item.Stack)
            {
                return true;
            }
        }
        return false;
    }

    public bool HasPlace(int neededWeight)
    {
        int currWeight = 0;
        foreach (var item in InventoryItems)
        {
            currWeight += (item.Weight * item.Stack);
        }

        // Fits when the unused weight covers the request or more, e.g. limit 100, 99 used and 1
        // needed passes.
        if (this.WeightLimit - currWeight >= neededWeight)
        {
            return true;
        }
        return false;
    }
}
