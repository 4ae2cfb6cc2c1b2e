/*
 * Shows a dialogue line in the scene's "TextInGame" Text, plays an accompanying clip, and clears
 * the text after durationTime seconds. A line can be triggered by the player entering the
 * collider, by a DialogueButton, by the attached door's receiver gaining power, or by the player
 * holding any selected object. Each trigger has its own flag, and all of them go through
 * DisplayText, which shows a line only once via hasBeenPlayed. Unless playSpecific is set, Start
 * loads clips from Resources, replacing any assigned arrays.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class DialogueController : MonoBehaviour
{

    public bool colliderTrigger;
    public bool buttonTrigger;
    public bool doorTrigger;
    public bool boxTrigger;
    public bool hasBeenPlayed;

    /// <summary>
    /// Set in Start from the first CharacterController found; DialogueButton reads it, so it is
    /// only valid after Start has run.
    /// </summary>
    public GameObject player { get; private set; }
    private Vector3 playerPos;
    private Text text;

    public string dialogue;
    bool reset;
    private float duration = 0;
    public float durationTime;

    public AudioClip[] audioClipRobot;
    public AudioClip[] shipWarningAudio;
    public bool notAI;
    public bool playSpecific;

    // Use this for initialization
    void Start()
    {
        player = FindObjectOfType<CharacterController>().gameObject;
        // A scene object named "TextInGame" with a Text component must exist, or Start throws.
        text = GameObject.Find("TextInGame").GetComponent<Text>();

        // Loads the AI Sounds and Ship Sounds
        if (playSpecific == false)
        {
            // Both arrays are sized regardless of notAI, so the one not filled holds only null
            // entries.
            audioClipRobot = new AudioClip[4];
            shipWarningAudio = new AudioClip[1];
            if (notAI == false)
            {
                audioClipRobot[0] = (AudioClip)Resources.Load("Kandinsky");
                audioClipRobot[1] = (AudioClip)Resources.Load("Robot");
                audioClipRobot[2] = (AudioClip)Resources.Load("Tool");
                audioClipRobot[3] = (AudioClip)Resources.Load("Trust");
            }
            if (notAI == true)
                shipWarningAudio[0] = (AudioClip)Resources.Load("Alarm");
        }
    }

    // Update is called once per frame
    void Update()
    {
        playerPos = player.transform.position;
        DoorTrigger();
        BoxPickupCheck();
        ResetText();
    }

    void ResetText()
    {
        if (reset)
        {
            duration += Time.deltaTime;
            // For example, with durationTime 3 the text becomes a single space on the first frame
            // duration reaches 3, and the counter restarts from zero for the next line.
            if (duration >= durationTime)
            {
                text.text = " ";
                duration = 0;
                reset = false;
            }
        }
    }

    // Sets the Text
    public void DisplayText()
    {
        // Once hasBeenPlayed is true, including when DialogueButton sets it, this line never shows
        // again.
        if (!hasBeenPlayed)
        {
            text.text = dialogue;
            AITalking();
            reset = true;
            hasBeenPlayed = true;
        }
    }

    void AITalking()
    {
        // Plays an AI Sound
        if (playSpecific == false)
        {
            if (notAI == false)
            {
                // The integer Random.Range gives 0 to Length-1, and the loop plays only the
                // element at that index.
                int id = Random.Range(0, audioClipRobot.Length);
                for (int n = 0; n < audioClipRobot.Length; n++)
                {
                    if (n == id)
                    {
                        GetComponent<AudioSource>().clip = audioClipRobot[n];
                        GetComponent<AudioSource>().Play();
                    }
                }
            }

            if (notAI == true)
            {
                int id = Random.Range(0, shipWarningAudio.Length);
                for (int n = 0; n < shipWarningAudio.Length; n++)
                {
                    if (n == id)
                    {
                        GetComponent<AudioSource>().clip = shipWarningAudio[n];
                        GetComponent<AudioSource>().Play();
                    }
                    // This sits inside the loop, so the shake is set for every element, not only
                    // for the chosen one.
                    player.GetComponent<ScreenShake>().shakeDuration = 1;
                }
            }
        }
           

        // Start left these arrays as assigned in the inspector, so their first elements are the
        // clips played.
        if(playSpecific == true)
        {
            if (notAI == false)
            {
                GetComponent<AudioSource>().clip = audioClipRobot[0];
                GetComponent<AudioSource>().Play();
            }

            if (notAI == true)
            {
                GetComponent<AudioSource>().clip = shipWarningAudio[0];
                GetComponent<AudioSource>().Play();
                player.GetComponent<ScreenShake>().shakeDuration = 1;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Displays the Dialogue when the player enters a collider
        if (colliderTrigger)
        {
            if (!hasBeenPlayed && other.gameObject.tag == "Player")
            {
                Debug.Log("Player Entered Trigger");
                DisplayText();
                // Disabling the collider stops this trigger from firing again.
                GetComponent<Collider>().enabled = false;
            }
        }
    }

    void DoorTrigger()
    {
        if (doorTrigger)
        {
            // doorTrigger needs a BasicBasicDoor on this object; its receiver is polled every
            // frame until the line has played.
            ElectronicReciever reciever = GetComponent<BasicBasicDoor>().receiver;
            if(reciever == null)
            {
                Debug.LogWarning("Electronic Reciever is Null");
                return;
            }
            if (!hasBeenPlayed && reciever.powered)
            {
                Debug.Log("Door Powered");
                DisplayText();
            }
        }
    }

    void BoxPickupCheck()
    {
        if (boxTrigger)
        {
            // The player needs a PlayerController. Any non-null selection counts, and while
            // nothing is selected this logs every frame.
            PickupableObject objectPickedUp = player.GetComponent<PlayerController>().selected;
            if(objectPickedUp == null)
            {
                Debug.Log("Didn't pickup box");
                return;
            }
            if(!hasBeenPlayed && objectPickedUp != null)
            {
                Debug.Log("Box Picked Up");
                DisplayText();
            }
        }
    }
}
