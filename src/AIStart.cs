/*
 * Moves a navigation agent through three waypoints, using timers and flags from the
 * ScriptedSequence found in Start. After 3 s it heads to pos1. It heads to pos2 once
 * firstMoveTimer (5 s, counted from then) and then firstTimer (2 s) have run out. When
 * sequence.hasMoved becomes true it heads to pos3, and 2 s later thirdMoveTimer (12 s) starts. The
 * renderer and sphere collider are hidden when that timer ends or when sequence.isDone is set;
 * isDone also destroys the object.
 */
using UnityEngine;
public class AIStart : MonoBehaviour
{
    NavMeshAgent agent;
    public Transform pos1, pos2, pos3;
    ScriptedSequence sequence;
    bool secondMoveDone, thirdMoveDone;
    MeshRenderer rend;
    SphereCollider col;
    bool firstMoveDone, justStarted;
    private float firstTimer = 2;
    private float secondTimer = 2;
    private float firstMoveTimer = 5;
    private float secondMoveTimer = 7;
    private float thirdMoveTimer = 12;

    private float startTimer = 3;
    void Start()
    {
        sequence = FindObjectOfType<ScriptedSequence>();
        rend = GetComponent<MeshRenderer>();
        col = GetComponent<SphereCollider>();
        agent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        if(sequence.isDone)
        {
            // Destroy takes effect at the end of the frame, so the rest of this Update still runs.
            Destroy(this.gameObject);
        }
        startTimer -= Time.deltaTime;
        if(startTimer <= 0)
        {
            firstMoveTimer -= Time.deltaTime;
            if (!firstMoveDone)
            {
                agent.SetDestination(pos1.position);
                firstMoveDone = true;
            }
        }
        
        // firstMoveTimer only counts down after startTimer expires, so pos2 is set about 3 + 5 + 2
        // = 10 s after start.
        if(firstMoveTimer <= 0)
        {
            firstTimer -= Time.deltaTime;
            
            if(firstTimer <= 0)
            {
                secondMoveTimer -= Time.deltaTime;
                if (!secondMoveDone)
                {
                    agent.SetDestination(pos2.transform.position);
                    secondMoveDone = true;
                }
            }
            
        }
        // This branch does not depend on the pos1/pos2 timers; it reacts to the sequence flag
        // alone.
        if(sequence.hasMoved)
        {
            if (!thirdMoveDone)
            {
                agent.SetDestination(pos3.transform.position);
                thirdMoveDone = true;
            }
            secondTimer -= Time.deltaTime;
            if(secondTimer <= 0)
            {
                thirdMoveTimer -= Time.deltaTime;
                
            }
        }
        // thirdMoveTimer reaches zero about 2 + 12 = 14 s after hasMoved is first seen.
        if(sequence.isDone || thirdMoveTimer <= 0)
        {
            col.enabled = false;
            rend.enabled = false;
        }
    }
}
