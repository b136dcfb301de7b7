/*
 * Shows the first berrieAmmount berry objects of the berries array and hides the rest, clamping
 * the count to the array length; it runs in edit mode too, so changing the amount in the Inspector
 * updates the bush at once.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BushBerries : MonoBehaviour
{
    private int range;
    public GameObject[] berries;
    [Range(0f, 28)] public int berrieAmmount;
    
    // Update is called once per frame
    void Update()
    {
        berrieAmmount = Mathf.Clamp(berrieAmmount, 0, berries.Length);
        GatherBerries();
    }
    
    private void GatherBerries()
    {
        for (var i = 0; i < berrieAmmount; i++)
        {
            berries[i].gameObject.SetActive(true);
        }

        for (var i = berrieAmmount; i < berries.Length; i++)
        {
            berries[i].gameObject.SetActive(false);
        }
    }
}
