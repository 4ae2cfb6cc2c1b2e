/*
 * Handles button presses, either from the player (PlayerInteract.justPressed, polled every frame)
 * or from a direct PushButton call. When sequence.isStart is true, the first press sets
 * doorOpenReady, which IntroDoor watches, and plays the good clip. Otherwise the press plays the
 * bad clip. After either sound, hasPlayed blocks further sounds for 2 seconds.
 */
using UnityEngine;

public class ControlPanel : MonoBehaviour
{
    private float playedTimer = 2;
    private PlayerInteract player;
    private ScriptedSequence sequence;
    private AudioSource sound;
    public AudioClip good, bad;
    private bool hasPlayed;

    public GameObject end;
    public Transform endPos;

    private bool hasSpawned;
    public bool doorOpenReady;
    void Start()
    {
        player = FindObjectOfType<PlayerInteract>();
        sequence = FindObjectOfType<ScriptedSequence>();
        sound = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(player.justPressed)
        {
            PushButton();
        }
        if(hasPlayed)
        {
            playedTimer -= Time.deltaTime;
            if(playedTimer <= 0)
            {
                // Resetting to 2 makes every later lockout last the same 2 seconds.
                playedTimer = 2;
                hasPlayed = false;
            }
                
        }
    }
    public void PushButton()
    {
        //if the task is the right task
        if (sequence.isStart)
        {
            // doorOpenReady is set only on the first correct press and is never cleared here.
            if (!hasSpawned)
            {
                doorOpenReady = true;
                hasSpawned = true;
            }
            if (!hasPlayed)
            {
                sound.PlayOneShot(good, 0.6f);
                hasPlayed = true;
            }
        }
        //if not right task play sad sound
        else if(!sequence.isStart && !hasPlayed)
        {
            sound.PlayOneShot(bad, 0.6f);
            hasPlayed = true;
        }
    }
}
