using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Has no behaviour.
/// </summary>
public class ItemBuildPopup : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
