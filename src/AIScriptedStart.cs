/*
 * Drives a navigation agent through a timed scripted run once it has left "Finish"-tagged triggers
 * twice. From then on, a one-second delay passes, the agent is raised and sent to the door point,
 * and three seconds later it is redirected to the control-panel point and a wait starts. Eight
 * seconds into that wait the ControlPanel's PushButton is called once. Start replaces any
 * inspector values for the two public targets with objects found by name.
 */
using UnityEngine;

public class AIScriptedStart : MonoBehaviour
{
    int finishExits;

    PickupableObject pickup;
    bool canDo;

    private float startTimer = 1;
    private float secondTimer = 3;
    private float waitTimer = 8;
    NavMeshAgent agent;
    public GameObject controlPanel, doorTran;
    ControlPanel panel;
    bool startWaiting, hasPlayed;
    void Start()
    {
        pickup = FindObjectOfType<PickupableObject>();
        finishExits = 0;
        agent = GetComponent<NavMeshAgent>();
        controlPanel = GameObject.Find("ControlPanelTransform");
        doorTran = GameObject.Find("DoorTransform");
        panel = FindObjectOfType<ControlPanel>();
    }

    // Update is called once per frame
    void Update()
    {
        if(canDo)
        {
            startTimer -= Time.deltaTime;
            if(startTimer <= 0)
            {
                agent.baseOffset = 3;
                // DoorMove still runs every frame after the second timer expires, but Move follows
                // it in the same frame, so the control-panel destination is the one that stands.
                DoorMove();
                secondTimer -= Time.deltaTime;
                if(secondTimer <= 0)
                {
                    Move();
                }
            }
            
        }
        if(startWaiting)
        {
            waitTimer -= Time.deltaTime;
            // waitTimer keeps falling below zero, so hasPlayed is what limits the button press to
            // one call.
            if (waitTimer <= 0 && !hasPlayed)
            {
                panel.PushButton();
                hasPlayed = true;
            }
            
        }
    }
    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "Finish")
        {
            finishExits++;
            // Using >= keeps canDo true on any later exits.
            if(finishExits >= 2)
            {
                canDo = true;
            }
        }
    }
    void DoorMove()
    {
        agent.SetDestination(doorTran.transform.position);
    }
    void Move()
    {
        agent.SetDestination(controlPanel.transform.position);
        startWaiting = true;
    }
}
