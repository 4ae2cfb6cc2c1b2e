using UnityEngine;

/// <summary>
/// Something the player can press.
/// </summary>
public abstract class Button : MonoBehaviour
{
    public abstract void Interact();
}
