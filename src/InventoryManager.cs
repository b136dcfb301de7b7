/*
 * Checks and performs crafting against the static ItemRegister, copied in Start from the
 * GameManager register set in Awake. Recipe entries are name:count strings. Craft takes each
 * ingredient from the player inventory and then adds the crafted item in its register Stack
 * amount.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryManager : MonoBehaviour
{
    public static List<Item> ItemRegister;

    public PlayerInventory PlayerInventory;

    // Start is called before the first frame update
    void Start()
    {
        ItemRegister = GameManager.instance.itemRegister;
    }

    public bool CanCraft(string name)
    {
        foreach (var item in ItemRegister)
        {
            if (item.Name == name)
            {
                if (!item.IsCraftable)
                {
                    return false;
                }
                if(item.Recipe.Count == 0)
                {
                    return true;
                }

                foreach (var resource in item.Recipe)
                {
                    // For "Wood:3" the parts are Wood and 3; a missing colon or a non-numeric
                    // count throws.
                    var parts = resource.Split(':');
                    if (!this.PlayerInventory.HasItem(parts[0], int.Parse(parts[1])))
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        return false;
    }

    public void Craft(string name)
    {
        // Runs the same ingredient check first, so nothing is removed unless every ingredient is
        // present.
        if (!CanCraft(name))
        {
            return;
        }

        foreach (var item in ItemRegister)
        {
            if (item.Name == name)
            {
                if(item.Recipe.Count > 0)
                {
                    foreach (var resource in item.Recipe)
                    {
                        var parts = resource.Split(':');
                        this.PlayerInventory.RemoveItem(parts[0], int.Parse(parts[1]));
                    }
                    // Adds as many units as the register asset's Stack, 1 by default.
                    this.PlayerInventory.AddItem(item.Name, item.Stack);
                    return;
                }
                return;
            }
        }

    }
}
