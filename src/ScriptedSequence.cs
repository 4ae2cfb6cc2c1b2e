using UnityEngine;

/// <summary>
/// The intro's progress. The player entering the trigger moves it on from the start, and it is
/// done doneTime seconds later.
/// </summary>
public class ScriptedSequence : MonoBehaviour
{
    public bool isStart = true;
    public bool hasMoved;
    public bool isDone;
    public float doneTime = 20;

    private float timer;

    void Update()
    {
        if (hasMoved)
        {
            timer += Time.deltaTime;
            if (timer >= doneTime)
                isDone = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (isStart && other.gameObject.tag == "Player")
        {
            isStart = false;
            hasMoved = true;
        }
    }
}
