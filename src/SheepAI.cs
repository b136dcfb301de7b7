/*
 * Sheep wandering behaviour, inherited unchanged from AnimalAI.
 */
using UnityEngine;

public class SheepAI : AnimalAI
{
    
}
