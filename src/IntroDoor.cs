/*
 * Plays the "ActualIdle" animator state while the control panel's doorOpenReady is false, and
 * "Idle" once it becomes true. Each state starts only the first time its condition is seen, so
 * Play is not restarted every frame.
 */
using UnityEngine;

public class IntroDoor : MonoBehaviour
{
    private Animator anim;
    private ControlPanel panel;
    private bool hasPlayed, alsoPlayed;
    void Start()
    {
        anim = GetComponent<Animator>();
        panel = FindObjectOfType<ControlPanel>();
    }

    // Update is called once per frame
    void Update()
    {
        if(panel.doorOpenReady)
        {
            if (!hasPlayed)
            {
                anim.Play("Idle");
                hasPlayed = true;
            }
        }

        else if(!panel.doorOpenReady)
        {
            if (!alsoPlayed)
            {
                anim.Play("ActualIdle");
                alsoPlayed = true;
            }
        }
    }
    
}
