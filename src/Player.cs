using UnityEngine;

/// <summary>
/// The player character; the buttons and panels reach its inventory through GameManager.player.
/// </summary>
public class Player : MonoBehaviour
{
    public PlayerInventory inventory;
}
