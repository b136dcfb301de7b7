using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    [Fact]
    public void AddItemStopsAtTheWeightLimit()
    {
        var wood = ScriptableObject.CreateInstance<Item>();
        wood.Name = "Wood";
        wood.Weight = 2;
        InventoryManager.ItemRegister = new List<Item> { wood };
        var inventory = new GameObject("Player").AddComponent<PlayerInventory>();
        inventory.InventoryItems = new List<Item>();
        inventory.WeightLimit = 5;

        Assert.Equal(1, inventory.AddItem("Wood", 3));
        Assert.Equal(2, inventory.InventoryItems[0].Stack);
        Assert.Equal(1, wood.Stack);
    }
}
