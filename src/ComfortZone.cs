/*
 * Enumerates comfort states; None is value 0, so an unset ComfortZone defaults to None.
 */
using UnityEngine;
public enum ComfortZone
{
    None,
    Neutral,
    NoFood,
    NoWater,
    Cold,
    NearFire,
    InHouse
}
