using UnityEngine;

/// <summary>
/// The game clock in hours left and the food and drink modifiers (0 = full bar, 1 = empty);
/// GameManager advances them every frame and GameUI shows them.
/// </summary>
public static class GlobalTime
{
    public static float time;
    public static float foodModifier;
    public static float drinkModifier;
}
