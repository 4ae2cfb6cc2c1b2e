using UnityEngine;

/// <summary>
/// Empty behaviour.
/// </summary>
public class PanelFader : MonoBehaviour
{
}
