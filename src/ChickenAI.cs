/*
 * Chicken wandering behaviour, inherited unchanged from AnimalAI.
 */
using UnityEngine;
using UnityEngine.AI;

public class ChickenAI : AnimalAI
{
}
