using UnityEngine;

/// <summary>
/// The player's inventory; its panel opens on the canvas and a second press closes it.
/// </summary>
public class PlayerInventory : Inventory
{
    public override void TriggerInventoryPanel(bool crafting)
    {
        if (this.gui)
        {
            CloseInventory();
            return;
        }

        var panel = Instantiate(GameManager.instance.inventoryPanel, GameManager.instance.canvas.transform);
        panel.craftItems = crafting;
        panel.Sync();
        this.gui = panel.gameObject;
    }
}
