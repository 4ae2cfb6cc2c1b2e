using UnityEngine;

/// <summary>
/// Fire2 flips gravity and turns the player over about its forward axis in transitionTime seconds.
/// PerformTransitionCheck is true while the turn runs.
/// </summary>
public class GravitySwapController : MonoBehaviour
{
    public float transitionTime = 1;
    public bool PerformTransitionCheck { get; private set; }

    private float degreesLeft;

    void Update()
    {
        if (!PerformTransitionCheck && Input.GetButtonDown("Fire2"))
        {
            Physics.gravity = -Physics.gravity;
            PerformTransitionCheck = true;
            degreesLeft = 180;
        }
        if (PerformTransitionCheck)
        {
            float step = Mathf.Min(180 * Time.deltaTime / transitionTime, degreesLeft);
            transform.Rotate(Vector3.forward * step);
            degreesLeft -= step;
            if (degreesLeft <= 0)
                PerformTransitionCheck = false;
        }
    }
}
