using UnityEngine;

/// <summary>
/// Presses the Button the player faces within reach on Fire1. justPressed is true in the frame in
/// which that press hits the ControlPanel.
/// </summary>
public class PlayerInteract : MonoBehaviour
{
    public bool justPressed;
    public float reach = 3;

    void Update()
    {
        justPressed = false;
        RaycastHit hit;
        if (Input.GetButtonDown("Fire1") && Physics.Raycast(new Ray(transform.position, transform.forward), out hit, reach))
        {
            Button button = hit.collider.GetComponent<Button>();
            if (button != null)
                button.Interact();
            justPressed = hit.collider.GetComponent<ControlPanel>() != null;
        }
    }
}
