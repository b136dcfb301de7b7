/*
 * UI button handler that opens the player's inventory panel in item or crafting mode.
 */
using UnityEngine;
using TMPro;

public class InventoryButton : MonoBehaviour
{
    public bool crafting = false;

    public void OpenInventory()
    {

        GameManager.instance.player.inventory.TriggerInventoryPanel(crafting);
    }
}
