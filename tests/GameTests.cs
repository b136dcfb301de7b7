/*
 * These tests play the game's features through the engine's static scene: each test drives frames,
 * the mouse and UI messages the way a player would, then asserts on components and items. Run
 * turns seconds into 1/60 s frames. Mouse turns a world point into a screen offset from the main
 * camera. Slot finds an item's slot in the inventory or crafting panel, Drag presses that slot,
 * leaves it with the button held and releases over a target, and Place builds on Drag to spawn an
 * object and look it up by name. Static event subscriptions are removed before a test ends so they
 * do not leak into the next one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// The engine stand-in keeps its scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the game, each on the scene of the start, acting as a player would.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit creates a new class instance for every test, so each test starts from a freshly loaded
    /// scene.
    /// </summary>
    readonly Scene scene = Scene.Load();

    /// <summary>
    /// The frame count is rounded: 0.05 s gives 3 frames of 1/60 s and 1/60 s gives exactly one.
    /// </summary>
    static void Run(float seconds)
    {
        for (var i = 0; i < Math.Round(seconds * 60); i++)
        {
            Engine.Frame(1 / 60f);
        }
    }

    /// <summary>
    /// The distance covers all three axes, so a tolerance of 1 also absorbs a difference in height.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
        Assert.True(Vector3.Distance(expected, actual) <= tolerance, $"expected {expected}, was {actual}");

    // Puts the mouse over a point of the world, seen through the top-down main camera.
    void Mouse(Vector3 world, bool held)
    {
        var eye = scene.camera.transform.position;
        // Screen x and y are the world x and z offsets from the camera, the inverse of
        // ScreenPointToRay adding them back onto the camera position; the world y is dropped
        // because the ray then points straight down.
        Engine.Mouse(world.x - eye.x, world.z - eye.z, held);
    }

    ItemInventoryPanel OpenPanel(InventoryButton button)
    {
        button.OpenInventory();
        return scene.manager.canvas.GetComponentInChildren<ItemInventoryPanel>();
    }

    /// <summary>
    /// Craftable items are looked for in the crafting panel and the rest in the inventory panel;
    /// Slot throws if the register has no item with that name or no open slot holds one.
    /// </summary>
    InventorySlot Slot(string name)
    {
        var craftable = scene.manager.itemRegister.First(i => i.Name == name).IsCraftable;
        var panel = scene.manager.canvas.GetComponentInChildren<ItemInventoryPanel>();
        if (panel is null || panel.craftItems != craftable)
        {
            // When the wrong kind of panel is open, the inventory button's OpenInventory is called
            // to close it, and three frames pass before the right panel is opened.
            if (panel is not null) scene.inventoryButton.OpenInventory();
            Run(0.05f);
            panel = OpenPanel(craftable ? scene.craftingButton : scene.inventoryButton);
        }
        return panel.slots.First(s => s.currItem != null && s.currItem.Name == name);
    }

    // Presses the item's slot, leaves it with the button held over the terrain at from, and lets
    // go over to.
    void Drag(string name, Vector3 from, Vector3 to)
    {
        var slot = Slot(name);
        Mouse(from, true);
        // Pressing the slot and then leaving it while the button is held is what starts the drag;
        // each following wait of three frames lets the game see the move and the release in
        // separate frames.
        slot.gameObject.SendMessage("OnMouseDown");
        slot.gameObject.SendMessage("OnMouseExit");
        Run(0.05f);
        Mouse(to, true);
        Run(0.05f);
        Mouse(to, false);
        Run(0.05f);
    }

    T Place<T>(string name, Vector3 at) where T : Component
    {
        // Three frames pass before the drag so the scene is running before the item's slot is
        // looked up.
        Run(0.05f);
        Drag(name, at, at);
        // The spawned object is found by the item's name, so the placed object has to carry that
        // name.
        return GameObject.Find(name).GetComponent<T>();
    }

    [Fact]
    public void NightsPassIntoNewDaysAndSeasons()
    {
        var days = 0;
        var seasons = new List<Seasons>();
        // The handlers are kept in locals so the same delegates can be removed from the static
        // events at the end.
        DayCycle.NewDay onDay = () => days++;
        DayCycle.NewSeason onSeason = seasons.Add;
        DayCycle.OnNewDay += onDay;
        DayCycle.OnNewSeason += onSeason;
        var day = scene.dayCycle;
        var sun = day.GetComponent<Light>();
        // 20 degrees a second: night from 5.5 s to 15.5 s, dawn until 18 s.
        day.minutesPerSecond = 7200;

        // After 8 s of the night window the sun is dark and no day has passed yet.
        Run(8);
        Assert.Equal(0, sun.intensity);
        Assert.Equal(0, days);
        // At 16.5 s in total the night is over and one day has been counted.
        Run(8.5f);
        Assert.Equal(1, days);
        Assert.Equal(new[] { Seasons.Summer, Seasons.Autumn }, seasons);
        Assert.Equal(0.25f, day.TreeMaterial.mainTextureOffset.x);
        Assert.Equal(day.GroundSeasonColors[1], day.GrassMaterial.color);
        Assert.True(day.RainParticles.activeSelf);
        Assert.False(day.SnowParticles.activeSelf);
        // At 18.5 s dawn has finished, so the sun is near full intensity.
        Run(2);
        Assert.True(sun.intensity > 0.95f);
        // At 34 s in total the season has reached winter, with snow replacing rain.
        Run(15.5f);
        Assert.Equal(Seasons.Winter, seasons.Last());
        Assert.True(day.SnowParticles.activeSelf);
        Assert.False(day.RainParticles.activeSelf);
        DayCycle.OnNewDay -= onDay;
        DayCycle.OnNewSeason -= onSeason;
    }

    [Fact]
    public void HudCountsTheClockDownAndDrainsTheBars()
    {
        var ui = scene.gameUI;
        Run(15);
        Assert.Equal("24", ui.timeLabel.text);
        Assert.Equal(0.75f, ui.foodBar.progress.fillAmount, 0.01f);
        Assert.Equal(ui.progressColorNormal, ui.foodBar.progress.color);
        // At 45 s in total the clock label has ticked down once more and the drink bar has moved
        // into its warning color.
        Run(30);
        Assert.Equal("23", ui.timeLabel.text);
        Assert.Equal(0.5f, ui.timeSlider.fillAmount, 0.01f);
        Assert.Equal(0.25f, ui.drinkBar.progress.fillAmount, 0.01f);
        Assert.Equal(ui.progressColorWarning, ui.drinkBar.progress.color);
    }

    [Fact]
    public void AnimalsWanderWithinTheirRangesOrFollow()
    {
        var sheep = scene.sheep;
        // A range to the west and south only, which the sheep must walk to as well.
        sheep.maxXPos = sheep.maxZPos = -6;
        var start = sheep.transform.position;
        var agent = sheep.GetComponent<NavMeshAgent>();
        // The loop runs one frame at a time, for at most 60 frames, until the agent has at least 1
        // unit left to walk, meaning a wander destination has been chosen.
        for (var i = 0; i < 60 && agent.remainingDistance < 1; i++) Run(1 / 60f);
        var destination = agent.destination;
        // The destination is checked as an offset from the start; with both maxima set to -6, each
        // offset has to be at most -6.
        Assert.InRange(destination.x - start.x, sheep.minXPos, sheep.maxXPos);
        Assert.InRange(destination.z - start.z, sheep.minZPos, sheep.maxZPos);
        // The sheep gets up to 600 frames (10 s) to come within 1 unit of its destination.
        for (var i = 0; i < 600 && Vector3.Distance(sheep.transform.position, destination) >= 1; i++) Run(1 / 60f);
        Near(destination, sheep.transform.position, 1);

        scene.player.transform.position = new Vector3(-4, 1, -2);
        scene.chicken.followObject = scene.player.gameObject;
        Run(8);
        // The player stands at height 1, but the chicken is expected on the ground, within the
        // tolerance of 1.
        Near(new Vector3(-4, 0, -2), scene.chicken.transform.position, 1);
    }

    [Fact]
    public void CameraFollowsThePlayerKeepingItsOffset()
    {
        // Six frames let the camera settle before its offset from the player is measured.
        Run(0.1f);
        var offset = scene.camera.transform.position - scene.player.transform.position;
        scene.player.transform.position += new Vector3(4, 0, 3);
        Run(1);
        // Settles within movementThreshold (1) of its offset target on X and Z.
        Near(scene.player.transform.position + offset, scene.camera.transform.position, 1);
    }

    [Fact]
    public void BushShowsItsBerriesUpToTheArray()
    {
        var bush = scene.bush;
        // Four berries show, and the fifth, at index 4, stays hidden.
        bush.berrieAmmount = 4;
        Run(0.05f);
        Assert.Equal(4, bush.berries.Count(b => b.activeSelf));
        Assert.False(bush.berries[4].activeSelf);
        bush.berrieAmmount = 40;
        Run(0.05f);
        // An amount of 40 is clamped down to 10, and then every berry shows.
        Assert.Equal(10, bush.berrieAmmount);
        Assert.All(bush.berries, b => Assert.True(b.activeSelf));
    }

    [Fact]
    public void InventoryStacksCopiesAndStopsAtTheWeightLimit()
    {
        Run(0.05f);
        var inventory = scene.player.inventory;
        var registerAxe = scene.manager.itemRegister.First(i => i.Name == "Axe");
        // AddItem returns how many items did not fit, so 0 means all were added; the 12 wood come
        // from 2 added to the 10 held at the start.
        Assert.Equal(0, inventory.AddItem("Wood", 2));
        Assert.True(inventory.HasItem("Wood", 12));
        Assert.Equal(0, inventory.AddItem("Axe"));
        Assert.Equal(0, inventory.AddItem("Axe"));
        var axe = inventory.InventoryItems.Last();
        // The two axes share one stack in a copy, while the register's Axe keeps a stack of 1.
        Assert.NotSame(registerAxe, axe);
        Assert.Equal(2, axe.Stack);
        Assert.Equal(1, registerAxe.Stack);

        // 64 held, 4 more wood and 8 of axes weigh 76 of 100: 8 stones of weight 3 fit, then, with
        // the axes gone, 2 in a new stack of axes.
        Assert.Equal(2, inventory.AddItem("Stone", 10));
        inventory.RemoveItem("Axe", 2);
        // With the axes removed, 2 of the 3 new axes fit and 1 is left over.
        Assert.Equal(1, inventory.AddItem("Axe", 3));
        inventory.RemoveItem("Wood", 12);
        Assert.False(inventory.HasItem("Wood"));
        Assert.DoesNotContain(inventory.InventoryItems, i => i.Name == "Wood");

        var count = inventory.InventoryItems.Count;
        // None of the 3 gold is added, and the number of inventory entries stays the same.
        Assert.Equal(3, inventory.AddItem("Gold", 3));
        Assert.Equal(count, inventory.InventoryItems.Count);
    }

    [Fact]
    public void CraftingTurnsARecipeIntoItsItem()
    {
        Run(0.05f);
        var crafter = scene.inventoryManager;
        var inventory = scene.player.inventory;
        crafter.Craft("Axe");
        // Each exact-count pair pins wood to 8 and stone to 7 after crafting one axe.
        Assert.True(inventory.HasItem("Wood", 8) && !inventory.HasItem("Wood", 9));
        Assert.True(inventory.HasItem("Stone", 7) && !inventory.HasItem("Stone", 8));
        Assert.True(inventory.HasItem("Axe"));

        Assert.False(crafter.CanCraft("Wood"));
        // Only 1 wood is left, too little for another axe, so the Craft call that follows adds
        // nothing.
        inventory.RemoveItem("Wood", 7);
        Assert.False(crafter.CanCraft("Axe"));
        crafter.Craft("Axe");
        Assert.False(inventory.HasItem("Axe", 2));
    }

    [Fact]
    public void InventoryButtonsOpenAndCloseTheirPanels()
    {
        Run(0.05f);
        var panel = OpenPanel(scene.inventoryButton);
        Assert.Equal(7, panel.slots.Count);
        Assert.Equal(new[] { "Wood", "Stone", "Berries" }, panel.slots.Where(s => s.currItem).Select(s => s.currItem.Name));
        var wood = panel.slots[0];
        Assert.Equal("10", wood.countLabel.text);
        Assert.True(wood.icon.gameObject.activeSelf);
        // An empty slot hides its icon and shows an empty count.
        Assert.False(panel.slots[3].icon.gameObject.activeSelf);
        Assert.Equal("", panel.slots[3].countLabel.text);

        // Pressing a slot shows its description panel, and leaving it hides the panel again.
        wood.gameObject.SendMessage("OnMouseDown");
        Assert.True(wood.DescriptionPanel.activeSelf);
        var texts = new[] { "Description", "Hunger", "Thirst", "Confort" }
            .Select(n => wood.DescriptionPanel.transform.Find("Layout/" + n).GetComponent<TextMeshPro>().text);
        Assert.Equal(new[] { "A Wood.", "<b>Hunger:</b> 1", "<b>Thirst:</b> 1", "<b>Confort:</b> 1" }, texts);
        wood.gameObject.SendMessage("OnMouseExit");
        Assert.False(wood.DescriptionPanel.activeSelf);

        // A second OpenInventory on the same button closes its panel, and three frames pass before
        // the check that it is gone.
        scene.inventoryButton.OpenInventory();
        Run(0.05f);
        Assert.Null(scene.manager.canvas.GetComponentInChildren<ItemInventoryPanel>());
        panel = OpenPanel(scene.craftingButton);
        Assert.Equal(new[] { "FirePlace", "WoodBasket" }, panel.slots.Where(s => s.currItem).Select(s => s.currItem.Name));
        scene.craftingButton.OpenInventory();
        Run(0.05f);
        Assert.Null(scene.manager.canvas.GetComponentInChildren<ItemInventoryPanel>());
    }

    [Fact]
    public void DraggingPreviewsTheItemThenDropsOrPlacesIt()
    {
        Run(0.05f);
        var slot = Slot("Wood");
        // The button is held while the mouse moves from (3, 0, 3) to (5, 0, 2), so the log preview
        // follows the mouse at a height of 0.7.
        Mouse(new Vector3(3, 0, 3), true);
        slot.gameObject.SendMessage("OnMouseDown");
        slot.gameObject.SendMessage("OnMouseExit");
        Mouse(new Vector3(5, 0, 2), true);
        Run(0.05f);
        Near(new Vector3(5, 0.7f, 2), GameObject.Find("Log").transform.position);
        // Releasing over open ground removes the preview.
        Mouse(new Vector3(5, 0, 2), false);
        Run(0.05f);
        Assert.Null(GameObject.Find("Log"));

        var basket = Place<WoodBasket>("WoodBasket", new Vector3(-3, 0, 4));
        Near(new Vector3(-3, 0, 4), basket.transform.position);
        // The basket's collider is enabled once it is placed, so the raycast from the later drop
        // onto it can hit it.
        Assert.True(basket.GetComponent<BoxCollider>().enabled);
        Drag("Wood", new Vector3(0, 0, 4), new Vector3(-3, 0, 4));
        Assert.Equal(1, basket.constructionWood.amount);
    }

    [Fact]
    public void FirePlaceIsBuiltFromItsRecipeAndBurns()
    {
        var fire = Place<FirePlace>("FirePlace", new Vector3(4, 0, 4));
        for (var i = 0; i < 6; i++) Drag("Wood", new Vector3(0, 0, 4), new Vector3(4, 0, 4));
        // Berries dropped on the fireplace count as neither wood nor stone.
        Drag("Berries", new Vector3(0, 0, 4), new Vector3(4, 0, 4));
        Assert.Equal(0, fire.stones.amount);
        for (var i = 0; i < 6; i++) Drag("Stone", new Vector3(0, 0, 4), new Vector3(4, 0, 4));
        Assert.Equal(6, fire.wood.amount);
        Assert.All(fire.wood.prefabs.Concat(fire.stones.prefabs), m => Assert.True(m.activeSelf));
        // The fire lights between 0.8 s and 1 s after the sixth stone completes the recipe.
        Run(0.8f);
        Assert.False(fire.fireLight.activeSelf);
        Run(0.2f);
        Assert.True(fire.fireStarted && fire.fireLight.activeSelf && fire.fireParticles[0].activeSelf);
        Assert.True(fire.obstacle.enabled);
        // A seventh stone is not accepted, so the count stays at 6.
        Drag("Stone", new Vector3(0, 0, 4), new Vector3(4, 0, 4));
        Assert.Equal(6, fire.stones.amount);

        fire.wood.amount = 3;
        Run(1.5f);
        // With the wood cut to 3, only the middle particle system stays on, the light manager's
        // intensity is 2 and the fourth log model hides.
        Assert.Equal(new[] { false, true, false }, fire.fireParticles.Select(p => p.activeSelf));
        Assert.Equal(2, scene.manager.lightManager.GetComponent<Light>().intensity);
        Assert.False(fire.wood.prefabs[3].activeSelf);
    }

    [Fact]
    public void WoodBasketIsBuiltFromSevenWoodThenFills()
    {
        var basket = Place<WoodBasket>("WoodBasket", new Vector3(-3, 0, 4));
        // Until it is built, only the ghost shows.
        Assert.True(basket.ghost.activeSelf && !basket.basket.activeSelf);
        for (var i = 0; i < 7; i++) Drag("Wood", new Vector3(0, 0, 4), new Vector3(-3, 0, 4));
        Assert.False(basket.ghost.activeSelf);
        Assert.True(basket.basket.activeSelf);
        // Once built, the basket's stored wood starts at 0, so no log model shows yet.
        Assert.False(basket.wood.prefabs[0].activeSelf);

        // A stone dropped on the basket is not stored, while one wood fills the first log slot.
        Drag("Stone", new Vector3(0, 0, 4), new Vector3(-3, 0, 4));
        Drag("Wood", new Vector3(0, 0, 4), new Vector3(-3, 0, 4));
        Assert.Equal(1, basket.wood.amount);
        Assert.True(basket.wood.prefabs[0].activeSelf);
        Assert.False(basket.wood.prefabs[1].activeSelf);
    }

    [Fact]
    public void ComfortZonesGiveTheirSignedRates()
    {
        // Cold lowers the rate, a fire raises it, and being in a house leaves it unchanged.
        Assert.Equal(-2, scene.manager.GetModifierAmount(ComfortZone.Cold));
        Assert.Equal(1.5f, scene.manager.GetModifierAmount(ComfortZone.NearFire));
        Assert.Equal(0, scene.manager.GetModifierAmount(ComfortZone.InHouse));
    }

    [Fact]
    public void PickingUpRaisesTheEventToItsSubscriber()
    {
        var prefab = scene.manager.itemRegister.First(i => i.Name == "FirePlace").Prefab;
        var item = UnityEngine.Object.Instantiate(prefab).GetComponent<InteractableItem>();
        // This first pickup happens before any subscriber exists, so only the second pickup is
        // counted.
        item.PickUpItem();
        var picked = 0;
        item.OnItemPickup += () => picked++;
        item.PickUpItem();
        Assert.Equal(1, picked);
    }
}
