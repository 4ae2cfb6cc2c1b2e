using UnityEngine;

/// <summary>
/// Fire1 picks up the PickupableObject the player faces within reach, so it is carried, and drops
/// what is held.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public PickupableObject selected;
    public float reach = 3;

    void Update()
    {
        if (!Input.GetButtonDown("Fire1"))
            return;
        if (selected != null)
        {
            selected.transform.parent = null;
            selected = null;
            return;
        }
        RaycastHit hit;
        if (Physics.Raycast(new Ray(transform.position, transform.forward), out hit, reach))
        {
            selected = hit.collider.GetComponent<PickupableObject>();
            if (selected != null)
                selected.transform.parent = transform;
        }
    }
}
