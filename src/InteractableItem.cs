/*
 * Base for scene objects that accept dragged inventory items: Start enables acceptance when the
 * register entry named craftableName is craftable, and subclasses override IsItemNeeded and
 * TakeItem to decide on and store what they receive.
 */
using UnityEngine;

public class InteractableItem : MonoBehaviour
{
    public delegate void ItemPickedUp();

    public string craftableName;
    public bool canAcceptItems = false;
    

    public bool CanPutInInventory = false;
    public bool DontDestroyOnPickup = false;
    public Item InventoryItem;

    public event ItemPickedUp OnItemPickup;

    public virtual void Start()
    {
        foreach (var item in GameManager.instance.itemRegister)
        {
            // Every matching entry is applied, so the last one wins; with no match the Inspector
            // value is kept.
            if (item.Name == this.craftableName)
            {
                this.canAcceptItems = item.IsCraftable;
            }
        }
    }
    
    public void PickUpItem()
    {
        if (this.OnItemPickup != null)
        {
            this.OnItemPickup();
        }
    }

    public bool CanAcceptItem(Item item)
    {
        // IsItemNeeded runs for this log and again below, so overrides need to be free of side
        // effects.
        Debug.Log(canAcceptItems + " -- " + IsItemNeeded(item));
        return canAcceptItems && IsItemNeeded(item);
    }
    
    public virtual void TakeItem(Item item)
    {
        Debug.Log("TakeIteem");
    }

    public virtual bool IsItemNeeded(Item item)
    {
        return true;
    }

}

[System.Serializable]
public class InteractableItemSlider
{
    public string name;
    public int amount;
    public GameObject[] prefabs;
}
