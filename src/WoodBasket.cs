/*
 * A wood basket that is built and then filled with dropped Wood items: the first seven go into
 * construction, swapping the ghost model for the basket, and later ones raise the stored count up
 * to the number of wood pieces, which Update shows each frame.
 */
using UnityEngine;

public class WoodBasket : InteractableItem
{
    public InteractableItemSlider constructionWood;
    public InteractableItemSlider wood;
    public GameObject ghost, basket;

    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();
        ghost.SetActive(true);
        basket.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        FillBasket(wood.amount);
    }

    public void FillBasket(int woodAmmount)
    {
        for (var i = 0; i < woodAmmount; i++)
        {
            wood.prefabs[i].gameObject.SetActive(true);
            
        }

        for (var i = woodAmmount; i < wood.prefabs.Length; i++)
        {
            wood.prefabs[i].gameObject.SetActive(false);
        }
    }

    public override bool IsItemNeeded(Item item)
    {
        if (item.Name != "Wood")
        {
            return false;
        }
        
        // Needed while the basket is unbuilt or still has empty wood pieces, e.g. 7 built and 3 of
        // 5 pieces filled accepts more.
        if (this.constructionWood.amount < 7 || this.wood.amount < this.wood.prefabs.Length)
        {
            return true;
        }
        return false;
    }
    
    public override void TakeItem(Item item)
    {    
        if (this.constructionWood.amount < 7)
        {
            this.constructionWood.amount++;
            // The seventh piece completes construction; that item does not count toward stored
            // wood.
            if (constructionWood.amount == 7)
            {
                ghost.SetActive(false);
                basket.SetActive(true);
            }

            return;
        }
        
        if (this.wood.amount < this.wood.prefabs.Length)
        {
            this.wood.amount++;
        }
    }
}
