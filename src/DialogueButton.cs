/*
 * A Button whose Interact runs at most once per cooldown seconds. Each time, it shakes the
 * player's screen for 1 s and either shows the DialogueController's text or, with dontDoStuff set,
 * marks that text as played so it never shows.
 */
using UnityEngine;

public class DialogueButton : Button
{
    private float timer;
    public float cooldown = 1;
    public bool dontDoStuff;

    DialogueController dialogueControler;

    // Use this for initialization
    void Start()
    {
        dialogueControler = GetComponent<DialogueController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (timer > 0)
            timer -= Time.deltaTime;
    }

    public override void Interact()
    {
        if (timer <= 0)
        {
            timer = cooldown;
            dialogueControler.player.GetComponent<ScreenShake>().shakeDuration = 1;
            Debug.Log("Player Pressed Button");
            if (!dontDoStuff)
                dialogueControler.DisplayText();
            if (dontDoStuff)
                dialogueControler.hasBeenPlayed = true;
        }
    }
}
