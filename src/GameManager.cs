/*
 * Holds scene-wide settings and the item register, reached through the static instance set in
 * Awake so other components can read it in their Start. Each frame it counts the game clock down
 * and the food and drink needs up, and GetModifierAmount returns the signed rate of a comfort
 * zone.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class ComfortZonesConfig
{
    public ComfortZone zone;
    public bool decreasing = true;
    /// <summary>
    /// Rate magnitude; decreasing makes GetModifierAmount return it negated.
    /// </summary>
    public float speedPerecentPerSec = 1;
}

public class GameManager : MonoBehaviour
{
    [Header("Fireplace")]
    public LightManager lightManager;
    public List<ComfortZonesConfig> comfortZones;

    public static GameManager instance;
    public Player player;

    public List<Item> itemRegister;
    
    [Header("Popups and UI shit")]
    public Canvas canvas;
    public Camera uiCamera;
    public ItemInventoryPanel inventoryPanel;
    public InventorySlot inventorySlot;

    [Header("With hou manu hours player starts the game")]
    public float startTime = 24;
    [Header("How many seconds will one default game hour take without modifiers")]
    public int realSecondsInHour = 30;
    
    [Header("Time in secons for bars to go south")]
    public float defaultFoodConsumeSpeed = 60;
    public float defaultDrinkConsumeSpeed = 60;
    
    [Header("0-1 -> 0=hunger, 1=fully fed")]
    public float foodAffectComfortTreshold = 0.3f;

    void Awake()
    {
        instance = this;
        GlobalTime.time = startTime;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // One game hour passes every realSecondsInHour seconds; the bars go south over their
        // consume speeds.
        GlobalTime.time = Mathf.Max(GlobalTime.time - Time.deltaTime / realSecondsInHour, 0);
        // At the default of 60 this climbs from 0 to its cap of 1 in one minute; the drink value
        // below works the same.
        GlobalTime.foodModifier = Mathf.Min(GlobalTime.foodModifier + Time.deltaTime / defaultFoodConsumeSpeed, 1);
        GlobalTime.drinkModifier = Mathf.Min(GlobalTime.drinkModifier + Time.deltaTime / defaultDrinkConsumeSpeed, 1);
    }

    public float GetModifierAmount(ComfortZone zone)
    {
        foreach (var zoneConfig in comfortZones)
        {
            // The first config for the zone wins; no match returns 0, and a decreasing zone at
            // rate 1 gives -1.
            if (zoneConfig.zone == zone)
            {
                var multiplier = zoneConfig.decreasing ? -1 : 1;
                return zoneConfig.speedPerecentPerSec * multiplier;
            }
        }

        return 0;
    }
}
