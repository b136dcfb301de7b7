/*
 * A fireplace built by dropping wood and stones onto it: each accepted item raises a slider count,
 * and Update shows that many pieces every frame. Once both sliders are full it lights after a
 * one-second delay and turns on its NavMesh obstacle. After that, whenever the sliders are not
 * both full, ChangeIntensity picks a particle set and light strength from how much wood remains.
 * IsItemNeeded reads the wanted counts from the recipe of the register entry named craftableName.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class FirePlace : InteractableItem
{
    public InteractableItemSlider wood;
    public InteractableItemSlider stones;
    
    public GameObject fireLight;
    public GameObject[] fireParticles;
    public bool startFire;
    public bool fireStarted;

    public NavMeshObstacle obstacle;
    
    public override void Start()
    {
        base.Start();
        obstacle.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        ConstructFireplace(wood.amount, stones.amount);
        // Enabling the obstacle makes NavMesh agents route around the finished fireplace.
        if (wood.amount == wood.prefabs.Length && stones.amount == stones.prefabs.Length)
        {
            StartCoroutine("LightFire");
            obstacle.enabled = true;
        }
        else if (fireStarted)
        {
            ChangeIntensity();
        }
    }

    public void ConstructFireplace(int woodAmmount, int stoneAmmount)
    { 
        //WOOD
        for (var i = 0; i < woodAmmount; i++)
        {
            // An amount past the piece count stops the loop before any piece is activated, and the
            // loop below then hides nothing, so the pieces keep their previous state.
            if (woodAmmount > wood.prefabs.Length)
            {
                break;
            }
            wood.prefabs[i].gameObject.SetActive(true);
        }

        for (var i = woodAmmount; i < wood.prefabs.Length; i++)
        {
            wood.prefabs[i].gameObject.SetActive(false);
        }
        
        //STONES
        for (var i = 0; i < stoneAmmount; i++)
        {
            stones.prefabs[i].gameObject.SetActive(true);
        }

        for (var i = stoneAmmount; i < stones.prefabs.Length; i++)
        {
            stones.prefabs[i].gameObject.SetActive(false);
        }
    }

    public void ChangeIntensity()
    {
        if (wood.amount != 0)
        {
            fireLight.SetActive(true);
            // Ratio of pieces to remaining wood, e.g. 6 pieces with 3 left gives 2 and the middle
            // particle set, and 2 left gives 3; ratios that truncate above 3 change no particles,
            // but the raw value still goes to the light manager.
            float intensity = (float)wood.prefabs.Length / wood.amount;
            Debug.Log((int)intensity);

            if ((int)intensity == 1)
            {
                fireParticles[0].SetActive(true);
                fireParticles[1].SetActive(false);
                fireParticles[2].SetActive(false);
            }

            if ((int)intensity == 2)
            {
                fireParticles[0].SetActive(false);
                fireParticles[1].SetActive(true);
                fireParticles[2].SetActive(false);
            }
            
            if ((int)intensity == 3)
            {
                fireParticles[0].SetActive(false);
                fireParticles[1].SetActive(false);
                fireParticles[2].SetActive(true);
            }
            
            GameManager.instance.lightManager.lightIntensifier = intensity;
        }
        else
        {
            fireLight.SetActive(false);
        }
    }

    IEnumerator LightFire()
    {
        yield return new WaitForSeconds(1);
        fireLight.SetActive(true);
        fireParticles[0].SetActive(true);
        fireStarted = true;
    }
    
    public override bool IsItemNeeded(Item item)
    {
        if (!canAcceptItems)
        {
            return false;
        }

        int amount;
        
        if (item.Name == this.wood.name)
        {
            amount = this.wood.amount;
        }
        else if (item.Name == this.stones.name)
        {
            amount = this.stones.amount;
        }
        else
        {
            return false;
        }

        foreach (var regItem in GameManager.instance.itemRegister)
        {
            if (regItem.Name == this.craftableName)
            {
                foreach (var recipeItem in regItem.Recipe)
                {
                    Debug.Log(recipeItem);

                    // Recipe entries read as name:count; with "Wood:6" and 4 wood placed the item
                    // is still needed, with 6 it is not.
                    if (recipeItem.Split(':')[0] == item.Name && int.Parse(recipeItem.Split(':')[1]) > amount)
                    {
                        return true;
                    }
                    
                }
            }
        }
        
        return false;
    }
    
    public override void TakeItem(Item item)
    {
        if (item.Name == this.wood.name)
        {
            this.wood.amount++;
        }
        else
        {
            // Any item not named like the wood slider counts as stone; CanAcceptItem, checked
            // first by the drag code, has already limited items to the two slider names.
            this.stones.amount++;
        }
    }
}
