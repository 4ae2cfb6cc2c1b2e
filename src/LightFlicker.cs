using UnityEngine;

/// <summary>
/// Cycles the light: the first cycle is 1 second on then 0.5 off, and every later cycle is 2 on
/// then 1 off.
/// </summary>
public class LightFlicker : MonoBehaviour
{
    private Light lightSource;
    private float offTimer = 0.5f;
    private float onTimer = 1f;
    // Start is called before the first frame update
    void Start()
    {
        lightSource = GetComponent<Light>();
    }

    // Update is called once per frame
    void Update()
    {
        onTimer -= Time.deltaTime;
        if(onTimer <= 0)
        {
            lightSource.enabled = false;
            offTimer -= Time.deltaTime;
            if(offTimer <= 0)
            {
                lightSource.enabled = true;
                // The on-timer is not reset until the off phase ends, so the light stays disabled
                // through it.
                offTimer = 1;
                onTimer = 2;
            }
        }
        
    }
}
