using UnityEngine;

/// <summary>
/// Gives the Light on this GameObject the strength that a burning FirePlace sets in lightIntensifier.
/// </summary>
public class LightManager : MonoBehaviour
{
    public float lightIntensifier;

    private Light managedLight;

    void Start()
    {
        managedLight = GetComponent<Light>();
    }

    // Update is called once per frame
    void Update()
    {
        managedLight.intensity = lightIntensifier;
    }
}
