using UnityEngine;

/// <summary>
/// Slides the door up 5 units while the receiver is powered and back down when it is not. hasDone
/// records which end the door is at.
/// </summary>
public class BasicDoor : MonoBehaviour
{
    public GameObject receiver;
    public float speed = 1;
    public Transform startPos;
    public Transform endPos;
    public float lerpTimer = 0.1f;
    bool hasDone = false;
    bool closeNow = false;
    float startLerpTimer;

    void Start()
    {
        startLerpTimer = lerpTimer; //Stores the starting lerp value so it can be reset after each open/close
        // This writes to the marker transforms themselves, so endPos is always 5 units above the
        // start position.
        startPos.transform.position = transform.position;
        endPos.transform.position = new Vector3(transform.position.x, transform.position.y + 5, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        OpenDoor();
        CloseDoor();
    }

    void OpenDoor()
    {
        //OpenDoor Function
        if (receiver.GetComponent<ElectronicReciever>().powered == true && hasDone == false)
        {
            // This snap is overwritten by the Lerp below in the same frame.
            transform.position = startPos.transform.position;
            lerpTimer += Time.deltaTime * speed;
            transform.position = Vector3.Lerp(startPos.position, endPos.position, lerpTimer);
            // The move ends at lerp 1, i.e. at the end. With speed 1 and a start of 0.1, that is
            // about 0.9 seconds.
            if(lerpTimer >= 1)
            {
                transform.position = endPos.transform.position;
                lerpTimer = startLerpTimer;
                hasDone = true;
 
            }
        }
    }

    void CloseDoor()
    {

        //CloseDoor Function
        if (receiver.GetComponent<ElectronicReciever>().powered == false && hasDone == true)
        {
            transform.position = endPos.transform.position;
            lerpTimer += Time.deltaTime * speed;
            // A close that begins during an opening only happens after the opening finishes,
            // because hasDone is still false until then.
            transform.position = Vector3.Lerp(endPos.position, startPos.position, lerpTimer);
            if (lerpTimer >= 1)
            {
                transform.position = startPos.transform.position;
                lerpTimer = startLerpTimer;
                hasDone = false;
            }
        }

    }
}
