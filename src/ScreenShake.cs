using UnityEngine;

/// <summary>
/// Shakes the camera within shakeAmount of where it rests while shakeDuration lasts, then puts it
/// back.
/// </summary>
public class ScreenShake : MonoBehaviour
{
    public Transform camTransform;
    public float shakeDuration;
    public float shakeAmount = 0.1f;

    private Vector3 originalPos;

    void Start()
    {
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
        if (shakeDuration > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
            shakeDuration -= Time.deltaTime;
        }
        else
        {
            shakeDuration = 0;
            camTransform.localPosition = originalPos;
        }
    }
}
