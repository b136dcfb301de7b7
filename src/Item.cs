/*
 * Item definition asset: Recipe entries are name:count strings, Stack is the unit count of an
 * inventory entry and the output amount of crafting, and Weight is per unit.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

[CreateAssetMenu(fileName = "Item", menuName = "Inventory/Item")]
public class Item : ScriptableObject
{
    public string Name;
    public Sprite InventoryGraphic;
    public GameObject Prefab;
    public bool MustBePlaced;
    public bool IsCraftable = false;
    public List<string> Recipe;
    [TextArea(3, 10)]
    public string Description;
    public int Stack = 1;
    public int Weight = 1;
    public int ConfortModifier = 1;
    public int ThirstModifier = 1;
    public int HungerModifier = 1;
}
