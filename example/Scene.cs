/*
 * Builds the game's starting scene in code and returns a Scene that holds references to its main
 * parts. It resets the engine, registers the items and comfort zones on the GameManager, and wires
 * up the player's inventory, camera, ground, UI buttons and bars, the day cycle, two animals and a
 * berry bush. The helpers make plain GameObjects (Add, Child, Models), prefabs that Engine.Asset
 * takes out of the frame loop (Model, FirePlacePrefab, WoodBasketPrefab, SlotPrefab), item assets
 * (NewItem) and held copies with a stack count (Held). No Awake or Start runs here; those wait for
 * the first Engine.Frame, so every reference only has to be in place before that frame.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code on the engine stand-in as the editor's scene would hold it, with
/// the values the inspector would set. Sprites and materials are blank placeholders.
/// </summary>
public class Scene
{
    public GameManager manager;
    public InventoryManager inventoryManager;
    public Player player;
    public Camera camera;
    public InventoryButton inventoryButton;
    public InventoryButton craftingButton;
    public GameUI gameUI;
    public DayCycle dayCycle;
    public SheepAI sheep;
    public ChickenAI chicken;
    public BushBerries bush;

    /// <summary>
    /// Loads the scene afresh, as a new start of the game.
    /// </summary>
    public static Scene Load()
    {
        // Engine.Reset empties the scene list, pending destroys and coroutines, so a second Load
        // starts from nothing instead of adding a second copy of every object.
        Engine.Reset();
        // A new start has full bars; GameManager.Awake sets the clock.
        GlobalTime.foodModifier = GlobalTime.drinkModifier = 0;
        var scene = new Scene();

        var manager = scene.manager = Add<GameManager>("GameManager");
        var wood = NewItem("Wood", 2, Model("Log"));
        var stone = NewItem("Stone", 3, Model("Rock"));
        var berries = NewItem("Berries", 1, Model("Berry"));
        // NewItem sets MustBePlaced and IsCraftable from the same argument, so passing true makes
        // the fire place both placeable and craftable; its recipe strings go into Item.Recipe as
        // written.
        var firePlace = NewItem("FirePlace", 10, FirePlacePrefab(), true, "Wood:6", "Stone:6");
        var woodBasket = NewItem("WoodBasket", 5, WoodBasketPrefab(), true);
        var axe = NewItem("Axe", 4, Model("Axe"), false, "Wood:2", "Stone:1");
        // Passing false above cleared IsCraftable along with MustBePlaced, so it is set again
        // here, giving a craftable item that is carried and not placed.
        axe.IsCraftable = true;
        manager.itemRegister = new List<Item> { wood, stone, berries, firePlace, woodBasket, axe };
        manager.comfortZones = new List<ComfortZonesConfig>
        {
            new ComfortZonesConfig { zone = ComfortZone.Cold, speedPerecentPerSec = 2 },
            new ComfortZonesConfig { zone = ComfortZone.NearFire, decreasing = false, speedPerecentPerSec = 1.5f },
        };

        var lightManager = Add<Light>("LightManager");
        // LightManager.Update copies lightIntensifier into this Light every frame, so this 0 only
        // lasts until the first Update.
        lightManager.intensity = 0;
        manager.lightManager = lightManager.gameObject.AddComponent<LightManager>();
        manager.canvas = Add<Canvas>("Canvas");
        manager.inventoryPanel = Add<ItemInventoryPanel>("InventoryPanel");
        manager.inventoryPanel.slots = new List<InventorySlot>();
        manager.inventoryPanel.slotGrid = manager.inventoryPanel.gameObject.AddComponent<GridLayoutGroup>();
        // Taking the panel out of the frame loop makes it a prefab: PlayerInventory instantiates
        // copies of it onto the canvas, and only those copies join the scene and get Awake, Start
        // and Update.
        Engine.Asset(manager.inventoryPanel.gameObject);
        manager.inventorySlot = SlotPrefab();

        var player = scene.player = manager.player = Add<Player>("Player");
        player.inventory = player.gameObject.AddComponent<PlayerInventory>();
        // Each entry is a copy made by Held, so the stack counts sit on the copies and the items
        // in itemRegister keep their own Stack.
        player.inventory.InventoryItems = new List<Item>
        {
            Held(wood, 10), Held(stone, 8), Held(berries, 5), Held(firePlace, 1), Held(woodBasket, 1)
        };
        scene.inventoryManager = Add<InventoryManager>("InventoryManager");
        scene.inventoryManager.PlayerInventory = player.inventory;

        scene.camera = Add<Camera>("Main Camera");
        scene.camera.gameObject.tag = "MainCamera";
        scene.camera.transform.position = new Vector3(0, 20, -6);
        scene.camera.gameObject.AddComponent<CameraController>().player = player.gameObject;
        var terrain = new GameObject("Terrain") { tag = "Terrain" };
        var ground = terrain.AddComponent<BoxCollider>();
        // A box 1 high centred at y = -0.5 spans y = -1 to 0, so its top face is the ground plane
        // at y = 0, 1000 units across on x and z.
        ground.center = new Vector3(0, -0.5f, 0);
        ground.size = new Vector3(1000, 1, 1000);

        scene.inventoryButton = Add<InventoryButton>("InventoryButton", manager.canvas.transform);
        scene.craftingButton = Add<InventoryButton>("CraftingButton", manager.canvas.transform);
        // Both buttons have the same component; this flag is the only difference between them
        // here, and TriggerInventoryPanel passes it on as the panel's craftItems.
        scene.craftingButton.crafting = true;
        var ui = scene.gameUI = Add<GameUI>("GameUI", manager.canvas.transform);
        ui.timeLabel = Add<TextMeshPro>("Time", ui.transform);
        ui.timeSlider = Add<Image>("TimeSlider", ui.transform);
        ui.foodBar = new GuiProgressBar { progress = Add<Image>("Food", ui.transform), warningIcon = Add<Image>("FoodWarning", ui.transform) };
        ui.drinkBar = new GuiProgressBar { progress = Add<Image>("Drink", ui.transform), warningIcon = Add<Image>("DrinkWarning", ui.transform) };
        ui.progressColorNormal = new Color(0.3f, 0.8f, 0.3f);
        ui.progressColorWarning = new Color(0.9f, 0.3f, 0.1f);

        // The DayCycle shares its GameObject with the Light named Sun, which is the Light that
        // Program reads for the sun's intensity.
        var day = scene.dayCycle = Add<Light>("Sun").gameObject.AddComponent<DayCycle>();
        // The sun turns once in 24 game hours of 30 seconds.
        day.minutesPerSecond = 180;
        day.TreeMaterial = new Material();
        day.GrassMaterial = new Material();
        day.GroundSeasonColors = new List<Color>
        {
            new Color(0.4f, 0.7f, 0.2f), new Color(0.7f, 0.5f, 0.2f), new Color(0.9f, 0.9f, 1), new Color(0.5f, 0.9f, 0.4f)
        };
        day.SnowParticles = new GameObject("Snow");
        day.RainParticles = new GameObject("Rain");

        // Animal sets both bounds to -10 and 10 on x and z, so the sheep at (10, 0, 10) starts at
        // a corner of its area and the chicken at (-10, 0, 5) starts on its west edge.
        scene.sheep = Animal<SheepAI>("Sheep", new Vector3(10, 0, 10));
        scene.chicken = Animal<ChickenAI>("Chicken", new Vector3(-10, 0, 5));
        scene.bush = Add<BushBerries>("Bush");
        scene.bush.transform.position = new Vector3(6, 0, -4);
        scene.bush.berries = Models("Berry", 10, scene.bush.gameObject);
        scene.bush.berrieAmmount = 6;
        return scene;
    }

    /// <summary>
    /// The new GameObject joins the scene in its constructor; a null parent leaves it at the root,
    /// and only the one added component is returned.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Passing false for active keeps the child and everything under it out of the frame loop,
    /// because activeInHierarchy is false, until something calls SetActive(true).
    /// </summary>
    static GameObject Child(string name, GameObject parent, bool active = true)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.SetActive(active);
        return child;
    }

    /// <summary>
    /// Each model gets the index added to its name, so a count of 6 gives Wood0 to Wood5.
    /// </summary>
    static GameObject[] Models(string name, int count, GameObject parent)
    {
        var models = new GameObject[count];
        for (var i = 0; i < count; i++)
        {
            models[i] = Child(name + i, parent);
        }
        return models;
    }

    /// <summary>
    /// The model gets a SphereCollider and is taken out of the scene at once, so it only serves as
    /// a prefab.
    /// </summary>
    static GameObject Model(string name)
    {
        var model = new GameObject(name);
        model.AddComponent<SphereCollider>();
        return Engine.Asset(model);
    }

    /// <summary>
    /// Both the object's name and the item's Name take the same string, and the description is
    /// built from it, "Wood" giving "A Wood.".
    /// </summary>
    static Item NewItem(string name, int weight, GameObject prefab, bool mustBePlaced = false, params string[] recipe)
    {
        var item = ScriptableObject.CreateInstance<Item>();
        item.name = item.Name = name;
        item.Weight = weight;
        item.Prefab = prefab;
        item.MustBePlaced = item.IsCraftable = mustBePlaced;
        item.Recipe = new List<string>(recipe);
        item.InventoryGraphic = new Sprite();
        item.Description = "A " + name + ".";
        return item;
    }

    /// <summary>
    /// Instantiate copies a non-GameObject by its public fields into a new instance, so the held
    /// copy is separate from the registered item, and setting Stack leaves the registered item
    /// unchanged.
    /// </summary>
    static Item Held(Item item, int stack)
    {
        var held = Object.Instantiate(item);
        held.Stack = stack;
        return held;
    }

    /// <summary>
    /// The root is tagged Item, and its 2 by 1 by 2 box, centred at y = 0.5, spans y = 0 to 1, so
    /// it sits on the ground plane.
    /// </summary>
    static T Placed<T>(string name) where T : InteractableItem
    {
        var root = new GameObject(name) { tag = "Item" };
        var collider = root.AddComponent<BoxCollider>();
        collider.center = new Vector3(0, 0.5f, 0);
        collider.size = new Vector3(2, 1, 2);
        var placed = root.AddComponent<T>();
        placed.craftableName = name;
        return placed;
    }

    static GameObject FirePlacePrefab()
    {
        var fire = Placed<FirePlace>("FirePlace");
        fire.obstacle = fire.gameObject.AddComponent<NavMeshObstacle>();
        // Six wood and six stone child models, the same counts as in the fire place's recipe
        // strings.
        fire.wood = new InteractableItemSlider { name = "Wood", prefabs = Models("Wood", 6, fire.gameObject) };
        fire.stones = new InteractableItemSlider { name = "Stone", prefabs = Models("Stone", 6, fire.gameObject) };
        fire.fireLight = Child("FireLight", fire.gameObject, false);
        fire.fireLight.AddComponent<Light>();
        // The light and the three fire children start inactive, so none of them runs until it is
        // switched on.
        fire.fireParticles = new[] { Child("SmallFire", fire.gameObject, false), Child("MediumFire", fire.gameObject, false), Child("LowFire", fire.gameObject, false) };
        return Engine.Asset(fire.gameObject);
    }

    static GameObject WoodBasketPrefab()
    {
        var basket = Placed<WoodBasket>("WoodBasket");
        basket.ghost = Child("Ghost", basket.gameObject);
        basket.basket = Child("Basket", basket.gameObject);
        basket.constructionWood = new InteractableItemSlider { name = "Wood", prefabs = new GameObject[0] };
        // constructionWood has no models, while wood has seven child models.
        basket.wood = new InteractableItemSlider { name = "Wood", prefabs = Models("Wood", 7, basket.gameObject) };
        return Engine.Asset(basket.gameObject);
    }

    static InventorySlot SlotPrefab()
    {
        var slot = Add<InventorySlot>("InventorySlot");
        // The UI lies below the ground, out of the way of the world's raycasts.
        slot.transform.position = new Vector3(0, -100, 0);
        slot.gameObject.AddComponent<BoxCollider>();
        slot.dragItem = slot.gameObject.AddComponent<UiDraggableItem>();
        slot.icon = Add<Image>("Icon", slot.transform);
        slot.countLabel = Add<TextMeshPro>("Count", slot.transform);
        slot.DescriptionPanel = Child("DescriptionPanel", slot.gameObject);
        var layout = Child("Layout", slot.DescriptionPanel);
        foreach (var label in new[] { "Description", "Hunger", "Thirst", "Confort" })
        {
            Add<TextMeshPro>(label, layout.transform);
        }
        // Asset removes only the children that are attached at the moment of the call, so it comes
        // last, after Icon, Count and the description labels; a child added afterwards would stay
        // in the frame loop.
        Engine.Asset(slot.gameObject);
        // The slot component is returned rather than its GameObject, because
        // GameManager.inventorySlot holds an InventorySlot.
        return slot;
    }

    static T Animal<T>(string name, Vector3 position) where T : AnimalAI
    {
        var animal = Add<T>(name);
        // The NavMeshAgent sits on the animal's root, and the Animator sits on a child named
        // Model.
        animal.gameObject.AddComponent<NavMeshAgent>();
        Add<Animator>("Model", animal.transform);
        animal.transform.position = position;
        animal.minXPos = animal.minZPos = -10;
        animal.maxXPos = animal.maxZPos = 10;
        return animal;
    }
}
