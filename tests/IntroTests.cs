/*
 * Drives the intro room's scripts through the Scene host. Each test builds a few objects, feeds
 * input or moves the player, and runs whole frames of Step seconds. It then checks the dialogue
 * text, the engine's output lines or component fields. The three helpers below bundle setup that
 * several tests share. Time is counted in frames, so Run(0.5f) is 4 frames and Run(3.25f) is 26.
 */
using UnityEngine;
using Xunit;

/// <summary>The intro and the room's small behaviours.</summary>
public class IntroTests : Scene
{
    /// <summary>
    /// Adds a DialogueController with the given line and a duration of 3. Callers set its trigger
    /// flag, such as colliderTrigger or buttonTrigger, themselves.
    /// </summary>
    static DialogueController Dialogue(GameObject go, string line)
    {
        var dialogue = go.AddComponent<DialogueController>();
        dialogue.dialogue = line;
        dialogue.durationTime = 3;
        return dialogue;
    }

    /// <summary>
    /// The ScriptedSequence sits on a trigger box at z = -10, away from players placed at the
    /// origin or at z = -20. Tests enter it by setting the player's position onto it for a frame.
    /// </summary>
    static ScriptedSequence Sequence()
    {
        var go = Make("Sequence", 0, 0, -10);
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go.AddComponent<ScriptedSequence>();
    }

    /// <summary>
    /// The panel stands two units ahead of a player at the origin, with an AudioSource for its
    /// one-second clips. Tests tell the good and bad reactions apart by the clip name in the
    /// output.
    /// </summary>
    static ControlPanel Panel()
    {
        var go = Make("Panel", 0, 0, 2);
        go.AddComponent<BoxCollider>();
        go.AddComponent<AudioSource>();
        var panel = go.AddComponent<ControlPanel>();
        panel.good = Clip("Good", 1);
        panel.bad = Clip("Bad", 1);
        return panel;
    }

    [Fact]
    public void WalkingIntoTriggersPlaysVoiceAndAlarm()
    {
        var player = Player(0, 0, 0);
        var voice = Make("Voice", 0, 0, 3);
        voice.AddComponent<BoxCollider>().isTrigger = true;
        Dialogue(voice, "Welcome aboard.").colliderTrigger = true;
        var alarm = Make("Alarm", 0, 0, 10);
        alarm.AddComponent<BoxCollider>().isTrigger = true;
        var warning = Dialogue(alarm, "Hull breach!");
        warning.colliderTrigger = true;
        warning.notAI = true;
        var camera = player.GetComponent<ScreenShake>().camTransform;
        // Full forward input carries the player through the voice trigger at z = 3 within the
        // first 0.5 s (4 frames), and into the alarm trigger at z = 10 within the next 1.5 s.
        Input.SetAxis("Vertical", 1);
        Run(0.5f);
        Assert.Equal("Welcome aboard.", Shown);
        // Any of four voice clip names is accepted here.
        Assert.Contains(Engine.Output, line => line == "sound: Kandinsky (Voice)" || line == "sound: Robot (Voice)"
            || line == "sound: Tool (Voice)" || line == "sound: Trust (Voice)");
        // The voice trigger's collider is expected to be switched off once its line has played.
        Assert.False(voice.GetComponent<Collider>().enabled);

        Run(1.5f);
        Assert.Equal("Hull breach!", Shown);
        Assert.Contains("sound: Alarm (Alarm)", Engine.Output);
        // After the player stops, the camera is expected to be away from its rest height of 0.8
        // one frame later. It should be back at exactly 0.8 one second after that, so the alarm's
        // shake has to end within that second.
        Input.SetAxis("Vertical", 0);
        Run(Step);
        Assert.NotEqual(0.8f, camera.localPosition.y);
        Run(1);
        Assert.Equal(0.8f, camera.localPosition.y);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DialogueButtonShakesAndTalksWithCooldown(bool dontDoStuff)
    {
        var player = Player(0, 0, 0);
        var button = Make("Button", 0, 0, 2);
        button.AddComponent<BoxCollider>();
        var dialogue = Dialogue(button, "Do not press that.");
        dialogue.buttonTrigger = true;
        button.AddComponent<DialogueButton>().dontDoStuff = dontDoStuff;
        Run(Step);
        Press("Fire1");
        Assert.True(player.GetComponent<ScreenShake>().shakeDuration > 0);
        Assert.True(dialogue.hasBeenPlayed);
        // With dontDoStuff set, the press still shakes the camera and marks the dialogue played,
        // but the text is expected to stay null.
        Assert.Equal(dontDoStuff ? null : "Do not press that.", Shown);
        // The immediate second press is not logged. A press after a further second (8 frames) is
        // logged again, so the cooldown is longer than one frame and shorter than that second.
        Press("Fire1");
        Assert.Equal(1, Said("log: Player Pressed Button"));

        Run(1);
        Press("Fire1");
        Assert.Equal(2, Said("log: Player Pressed Button"));
    }

    [Fact]
    public void ControlPanelIsGoodAtTheStartAndBadAfter()
    {
        var player = Player(0, 0, 0);
        var sequence = Sequence();
        var panel = Panel();
        // At the start, a press plays the good clip and readies the door. The count of all lines
        // starting with "sound: " staying at 1 shows that the second press plays nothing.
        Run(Step);
        Press("Fire1");
        Run(Step);
        Assert.Equal(1, Said("sound: Good"));
        Assert.True(panel.doorOpenReady);
        Press("Fire1");
        Run(Step);
        Assert.Equal(1, Said("sound: "));

        // Standing on the Sequence trigger for one frame, then waiting 2 s, is expected to end the
        // start phase. After that the panel answers with the bad clip instead.
        player.transform.position = sequence.transform.position;
        Run(Step);
        player.transform.position = Vector3.zero;
        Run(2);
        Press("Fire1");
        Run(Step);
        Assert.False(sequence.isStart);
        Assert.Equal(1, Said("sound: Bad"));
    }

    [Fact]
    public void IntroDoorIdlesThenOpens()
    {
        Player(0, 0, 0);
        Sequence();
        var panel = Panel();
        Make("IntroDoor", 5, 0, 5).AddComponent<Animator>().gameObject.AddComponent<IntroDoor>();
        Run(0.5f);
        // Across all 4 frames the output holds a single line, so ActualIdle is expected to be set
        // once and not every frame.
        Assert.Equal(new[] { "animation: IntroDoor ActualIdle" }, Engine.Output);

        // PushButton is called directly rather than through a Fire1 press. The Said check expects
        // the Idle animation to be set exactly once.
        panel.PushButton();
        Run(0.5f);
        Assert.Contains("animation: IntroDoor Idle", Engine.Output);
        Assert.Equal(1, Said("animation: IntroDoor Idle"));
    }

    [Fact]
    public void RobotWalksItsPathThenLeaves()
    {
        var player = Player(0, 0, -20);
        var sequence = Sequence();
        var robot = Make("Robot", 10, 0, 0);
        robot.AddComponent<MeshRenderer>();
        robot.AddComponent<SphereCollider>();
        var agent = robot.AddComponent<NavMeshAgent>();
        var ai = robot.AddComponent<AIStart>();
        ai.pos1 = Make("Pos1", 10, 0, 5).transform;
        ai.pos2 = Make("Pos2", 15, 0, 5).transform;
        ai.pos3 = Make("Pos3", 15, 0, 10).transform;
        // At 3.25 s (26 frames) the agent is expected to head for pos1, and 7 s later for pos2.
        Run(3.25f);
        Assert.Equal(ai.pos1.position, agent.destination);
        Run(7);
        Assert.Equal(ai.pos2.position, agent.destination);

        // Two frames on the sequence trigger are enough to send the robot to pos3.
        player.transform.position = sequence.transform.position;
        Run(2 * Step);
        Assert.Equal(ai.pos3.position, agent.destination);
        // After 15 s the robot is hidden with its collider off, but it does not yet compare equal
        // to null. Five seconds later it does.
        Run(15);
        Assert.False(robot.GetComponent<MeshRenderer>().enabled);
        Assert.False(robot.GetComponent<SphereCollider>().enabled);
        Assert.False(robot == null);
        Run(5);
        Assert.True(robot == null);
    }

    [Fact]
    public void ScriptedRobotPressesThePanelOnce()
    {
        Player(0, 0, -20);
        Sequence();
        Panel();
        var door = Make("DoorTransform", 20, 0, 0);
        var panelSpot = Make("ControlPanelTransform", 20, 0, 10);
        // Two Finish-tagged triggers at z = 3 and z = 6 lie between the robot at z = 0 and the
        // destination set below at z = 9.
        foreach (float z in new[] { 3f, 6f })
        {
            var finish = Make("Finish", 10, 0, z);
            finish.tag = "Finish";
            finish.AddComponent<BoxCollider>().isTrigger = true;
        }
        var robot = Make("Robot", 10, 0, 0);
        robot.AddComponent<SphereCollider>();
        var agent = robot.AddComponent<NavMeshAgent>();
        robot.AddComponent<AIScriptedStart>();
        agent.SetDestination(new Vector3(10, 0, 9));
        Run(2.25f);
        // At 2.25 s (18 frames) the robot is not yet sent to the door at x = 20. By 3.5 s it is
        // sent there, and 3 s later to the panel spot.
        Assert.False(agent.destination.x == 20);
        Run(1.25f);
        Assert.Equal(door.transform.position, agent.destination);
        Run(3);
        Assert.Equal(panelSpot.transform.position, agent.destination);
        // Arriving at the panel spot plays no sound at once. The good clip is expected within the
        // following 14 s, and only once.
        Assert.Equal(0, Said("sound: "));

        Run(14);
        Assert.Equal(1, Said("sound: Good"));
    }

    [Fact]
    public void LightFlickersInItsCycle()
    {
        var light = new GameObject("Lamp").AddComponent<Light>();
        light.gameObject.AddComponent<LightFlicker>();
        // Run is cumulative, so the checks fall at 0.875, 1.0, 1.5, 3.25, 3.5 and 4.375 s. That is
        // frames 7, 8, 12, 26, 28 and 35.
        bool[] expected = { true, false, true, true, false, true };
        float[] at = { 0.875f, 0.125f, 0.5f, 1.75f, 0.25f, 0.875f };
        for (int i = 0; i < at.Length; i++)
        {
            Run(at[i]);
            Assert.Equal(expected[i], light.enabled);
        }
    }

    [Fact]
    public void LooksAtThePlayer()
    {
        var player = Player(5, 0, 0);
        var head = Make("Head", 0, 0, 0).AddComponent<LookAtPlayer>();
        Run(Step);
        // The head at the origin is expected to face +x toward the player at (5, 0, 0). After the
        // player moves to (0, 0, -5), it should face -z. The small tolerance absorbs float
        // rounding in the rotation.
        Assert.True(Vector3.Distance(Vector3.right, head.transform.forward) < 0.001f);
        player.transform.position = new Vector3(0, 0, -5);
        Run(Step);
        Assert.True(Vector3.Distance(-Vector3.forward, head.transform.forward) < 0.001f);
    }

    [Fact]
    public void AudioManagerPlaysByName()
    {
        var manager = new GameObject("Audio").AddComponent<AudioManager>();
        manager.gameObject.AddComponent<AudioSource>();
        manager.audioClipName = new[] { "Hum", "Click" };
        manager.audioClip = new[] { Clip("Hum", 1), Clip("Click", 1) };
        // Names and clips are given in matching order. Playing an unknown name is expected to add
        // no output line at all.
        manager.Play("Click");
        manager.Play("Nothing");

        Assert.Equal(new[] { "sound: Click (Audio)" }, Engine.Output);
    }

    [Fact]
    public void MenuButtonsLoadAndQuit()
    {
        var menu = new GameObject("Menu").AddComponent<ButtonManager>();
        // The exact output order shows the scene name PlayButton loads, and that QuitButton logs
        // before quitting.
        menu.PlayButton();
        menu.QuitButton();

        Assert.Equal(new[] { "scene: BririvanTest", "log: Quit", "quit" }, Engine.Output);
    }
}
