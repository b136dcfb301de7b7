/*
 * Lists four seasons in declared order, numbered 0 to 3, with Summer as the default.
 */
using UnityEngine;

public enum Seasons
{
    Summer,
    Autumn,
    Winter,
    Spring
}
