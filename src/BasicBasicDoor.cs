/*
 * Slides the object along its local right axis while its receiver is powered, and back again when
 * it is not. Awake fixes both endpoints; the slide distance is the object's width from its
 * renderer bounds, else from its box-collider bounds, else from its x scale. Update moves timer up
 * or down by frame time, clamps it to 0..openTime, and places the door that fraction of the way
 * along.
 */
using UnityEngine;

public class BasicBasicDoor : MonoBehaviour {

    public ElectronicReciever receiver;
    public float openTime = 2;

    private Vector3 startPosition;
    private Vector3 endPosition;
    private float timer;

    // Use this for initialization
    void Awake ()
    {
        startPosition = transform.position;
        endPosition = transform.position;
        if (GetComponent<Renderer>() != null)
        {
            // At a yaw of 45 to 135 or 225 to 315 degrees, local x lies along world z, so the
            // world-space bounds depth gives the width.
            if (transform.localEulerAngles.y > 45 && transform.localEulerAngles.y < 135 || transform.localEulerAngles.y > 225 && transform.localEulerAngles.y < 315)
            {

                endPosition += transform.right * GetComponent<Renderer>().bounds.size.z;
            }
            else
            {
                endPosition += transform.right * GetComponent<Renderer>().bounds.size.x;
            }
        }
        else if(GetComponent<BoxCollider>() != null)
        {
            // Bounds are already in world space, so their width is used as it is.
            endPosition += transform.right * GetComponent<BoxCollider>().bounds.size.x;
        }
        else
        {
            endPosition += transform.right * transform.localScale.x;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(receiver.powered)
        {
            timer += Time.deltaTime;
        }
        else
        {
            timer -= Time.deltaTime;
        }
        timer = Mathf.Clamp(timer, 0, openTime);
        // For example, with openTime 2 and timer 1 the door sits halfway; power loss reverses it
        // at the same rate.
        transform.position = Vector3.Lerp(startPosition, endPosition, timer / openTime);
	}
}
