/*
 * Plays random footstep clips on this object's AudioSource while the player moves and
 * GravitySwapController reports no transition. Any nonzero horizontal or vertical input starts a
 * clip once wait has run out. Walking waits the full clip length and running waits half of it. The
 * chosen clip is swapped into slot 0 and picks come only from slot 1 onward, so the same clip
 * never plays twice in a row.
 */
using UnityEngine;

public class AudioWalking : MonoBehaviour
{
    GravitySwapController gravitySwapController;
    public GameObject player;
    public AudioClip[] footSteps;
    float wait;
    bool rollOnce;
    int n;

    private void Start()
    {
        gravitySwapController = player.GetComponent<GravitySwapController>();
    }

    private void Update()
    {
        if(gravitySwapController.PerformTransitionCheck == false)
        {
            doWalkingAudio();
        }
    }

    void doWalkingAudio()
    {
        if (player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_IsWalking == true)
        {
            if (Input.GetAxis("Horizontal") != 0 && wait <= 0)
            {
                walkingLoopSound();
            }
            // The first call has already set wait above zero, so a diagonal move plays one clip,
            // not two.
            if (Input.GetAxis("Vertical") != 0 && wait <= 0)
            {
                walkingLoopSound();
            }
        }

        if (player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_IsWalking == false)
        {
            if (Input.GetAxis("Horizontal") != 0 && wait <= 0)
            {
                runningLoopSound();
            }
            if (Input.GetAxis("Vertical") != 0 && wait <= 0)
            {
                runningLoopSound();
            }
        }

        if (wait > 0) //Calculating footsteps wait time
        {
            wait -= Time.deltaTime;
            // rollOnce is cleared while waiting, so the next step after the wait can pick a clip.
            rollOnce = false;
        }
    }

    void walkingLoopSound()
    {
        if (rollOnce == false)
        {
            // The integer Random.Range excludes its maximum, so with 4 clips the pick is 1 to 3;
            // at least two clips are needed.
            n = Random.Range(1, footSteps.Length);
            GetComponent<AudioSource>().clip = footSteps[n];
            GetComponent<AudioSource>().Play();
            wait = GetComponent<AudioSource>().clip.length;
            footSteps[n] = footSteps[0];
            footSteps[0] = GetComponent<AudioSource>().clip;
            rollOnce = true;
        }
    }

    void runningLoopSound()
    {
        if (rollOnce == false)
        {
            n = Random.Range(1, footSteps.Length);
            GetComponent<AudioSource>().clip = footSteps[n];
            GetComponent<AudioSource>().Play();
            // For example, a 0.6 s clip gives a 0.3 s gap between running steps.
            wait = GetComponent<AudioSource>().clip.length / 2;
            footSteps[n] = footSteps[0];
            footSteps[0] = GetComponent<AudioSource>().clip;
            rollOnce = true;
        }
    }
}
