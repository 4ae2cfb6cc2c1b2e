using UnityEngine;

/// <summary>
/// Marks what the player can pick up.
/// </summary>
public class PickupableObject : MonoBehaviour
{
}
