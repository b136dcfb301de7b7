/*
 * One cell of the inventory grid: Sync(item) shows an item's icon, count and description texts and
 * arms the drag handle with the item's prefab, while Sync() empties the cell. The description
 * panel opens on click and closes when the pointer leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class InventorySlot : MonoBehaviour
{
    public Item currItem;

    public TextMeshPro countLabel;
    public Image icon;
    public GameObject DescriptionPanel;
    public UiDraggableItem dragItem;

    public void Sync(Item item)
    {
        this.DescriptionPanel.SetActive(false);
        this.icon.transform.gameObject.SetActive(true);

        this.countLabel.text = item.Stack.ToString();
        this.currItem = item;
        this.icon.sprite = item.InventoryGraphic;

        // Each text is found by child path under the panel, so those Layout children must exist
        // with TextMeshPro components or this throws.
        this.DescriptionPanel.transform.Find("Layout/Description").GetComponent<TextMeshPro>().text =
            item.Description;
        this.DescriptionPanel.transform.Find("Layout/Hunger").GetComponent<TextMeshPro>().text = "<b>Hunger:</b> " +
            item.HungerModifier.ToString();
        this.DescriptionPanel.transform.Find("Layout/Thirst").GetComponent<TextMeshPro>().text = "<b>Thirst:</b> " +
            item.ThirstModifier.ToString();
        this.DescriptionPanel.transform.Find("Layout/Confort").GetComponent<TextMeshPro>().text = "<b>Confort:</b> " +
            item.ConfortModifier.ToString();


        // Mouse events need this collider, so an armed slot can open its description and start a
        // drag.
        this.transform.gameObject.GetComponent<BoxCollider>().enabled = true;

        this.transform.gameObject.GetComponent<UiDraggableItem>().enabled = true;
        dragItem.prefab = item.Prefab;
        dragItem.currItem = item;
        // Placeable items stay in the world after a drag; others are destroyed when it ends.
        dragItem.placable = item.MustBePlaced;
    }

    public void Sync()
    {
        this.DescriptionPanel.SetActive(false);
        this.icon.transform.gameObject.SetActive(false);

        this.countLabel.text = string.Empty;

        // With the collider off, empty slots get no mouse events.
        this.transform.gameObject.GetComponent<BoxCollider>().enabled = false;
        this.transform.gameObject.GetComponent<UiDraggableItem>().enabled = false;

        this.DescriptionPanel.transform.Find("Layout/Description").GetComponent<TextMeshPro>().text = string.Empty;
        this.DescriptionPanel.transform.Find("Layout/Hunger").GetComponent<TextMeshPro>().text = string.Empty;
        this.DescriptionPanel.transform.Find("Layout/Thirst").GetComponent<TextMeshPro>().text = string.Empty;
        this.DescriptionPanel.transform.Find("Layout/Confort").GetComponent<TextMeshPro>().text = string.Empty;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    void OnMouseDown()
    {
        this.DescriptionPanel.SetActive(true);
    }

    void OnMouseExit()
    {
        this.DescriptionPanel.SetActive(false);
    }
}
