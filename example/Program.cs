// The host's part: it builds one scene in code, with the objects, components and inspector values
// that a saved Unity scene would hold, plays a fixed timeline of input through the stand-in's
// frames, and prints what the player sees and hears.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

static class Program
{
    const float Step = 0.25f;

    static GameObject player, robot;
    static Text text;
    static ElectronicReciever receiver;
    static Transform door, slidingDoor;
    static AudioSource laserNoise;
    static Light lamp;

    static void Main()
    {
        Build();
        Then("the player stands before the control panel", 1);
        Press("Fire1", "presses the control panel");
        Hold("Horizontal", 1, "steps right to the cargo", 0.5f);
        Press("Fire1", "picks up the box");
        Hold("Vertical", 1, "walks ahead, carrying the box", 2);
        Input.SetButton("Fire3", true);
        Hold("Vertical", 1, "runs on through the intro door's trigger", 1);
        Input.SetButton("Fire3", false);
        Press("Fire2", "swaps gravity");
        Then("waits while the player turns over", 1);
        var wall = new GameObject("Wall");
        wall.transform.position = new Vector3(20, 1, 3);
        wall.AddComponent<BoxCollider>();
        Then("a wall blocks the laser", 3);
        Object.Destroy(wall);
        Then("the wall is taken away", 1);
        Object.FindObjectOfType<AudioManager>().Play("Hum");
        Then("the robot finishes the intro", 20);
        var menu = Object.FindObjectOfType<ButtonManager>();
        menu.PlayButton();
        menu.QuitButton();
    }

    static void Then(string action, float seconds)
    {
        System.Console.WriteLine($"-- {Time.time:0.00}s: {action}");
        for (int frames = (int)System.Math.Round(seconds / Step); frames > 0; frames--)
            Engine.Frame(Step);
        System.Console.WriteLine($"   text \"{text.text}\"; receiver powered {receiver.powered}, laser noise {(laserNoise.enabled ? "on" : "off")}; "
            + $"door {door.position}, sliding door {slidingDoor.position}; lamp {(lamp.enabled ? "on" : "off")}; "
            + $"player {player.transform.position}, gravity {Physics.gravity.y:0.00}; robot {(robot == null ? "gone" : robot.transform.position.ToString())}");
    }

    static void Press(string button, string action)
    {
        Input.SetButton(button, true);
        Then("the player " + action, Step);
        Input.SetButton(button, false);
    }

    static void Hold(string axis, float value, string action, float seconds)
    {
        Input.SetAxis(axis, value);
        Then("the player " + action, seconds);
        Input.SetAxis(axis, 0);
    }

    static GameObject Make(string name, float x, float y, float z, params System.Type[] components)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        foreach (System.Type type in components)
            go.AddComponent(type);
        return go;
    }

    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    static T Device<T>(float x, float z, float yaw) where T : Electronic
    {
        var go = Make(typeof(T).Name, x, 1, z, typeof(BoxCollider));
        go.transform.localEulerAngles = new Vector3(0, yaw, 0);
        return go.AddComponent<T>();
    }

    static DialogueController Dialogue(GameObject go, string line)
    {
        var dialogue = go.AddComponent<DialogueController>();
        dialogue.dialogue = line;
        dialogue.durationTime = 3;
        return dialogue;
    }

    static void Build()
    {
        Make("Values", 0, 0, 0).AddComponent<ValueHolder>().winMaterial = new Material { name = "Win", color = new Color(0, 1, 0) };
        player = Make("Player", 0, 1, 0, typeof(FirstPersonController), typeof(PlayerInteract), typeof(PlayerController),
            typeof(GravitySwapController), typeof(AudioSource));
        player.tag = "Player";
        var camera = Make("Camera", 0, 1.8f, 0);
        camera.transform.parent = player.transform;
        player.AddComponent<ScreenShake>().camTransform = camera.transform;
        var steps = player.AddComponent<AudioWalking>();
        steps.player = player;
        steps.footSteps = new[] { Clip("Step1", 0.5f), Clip("Step2", 0.5f), Clip("Step3", 0.5f) };
        text = Make("TextInGame", 0, 0, 0).AddComponent<Text>();

        var panel = Make("Panel", 0, 1, 2, typeof(BoxCollider), typeof(AudioSource)).AddComponent<ControlPanel>();
        panel.good = Clip("PanelGood", 1);
        panel.bad = Clip("PanelBad", 1);
        Make("ControlPanelTransform", 0, 1, 1);
        var sequence = Make("IntroSequence", 2.5f, 1, 12, typeof(BoxCollider), typeof(ScriptedSequence));
        sequence.transform.localScale = new Vector3(4, 3, 1);
        sequence.GetComponent<BoxCollider>().isTrigger = true;
        Make("IntroDoor", 2.5f, 1, 16, typeof(Animator), typeof(IntroDoor));
        Make("DoorTransform", 2.5f, 1, 15);

        robot = Make("Robot", -4, 1, 4, typeof(NavMeshAgent), typeof(MeshRenderer), typeof(SphereCollider), typeof(LookAtPlayer));
        var ai = robot.AddComponent<AIStart>();
        ai.pos1 = Make("Pos1", -4, 1, 8).transform;
        ai.pos2 = Make("Pos2", -2, 1, 10).transform;
        ai.pos3 = Make("Pos3", 2.5f, 1, 15).transform;

        var projector = Device<ElectronicProjector>(20, 0, 0);
        projector.range = 30;
        projector.GetComponent<LineRenderer>().material = new Material { name = "Red", color = new Color(1, 0, 0) };
        Device<ElectronicRedirector>(20, 6, 90);
        receiver = Device<ElectronicReciever>(26, 6, 0);
        laserNoise = Make("LaserNoise", 26, 1, 6).AddComponent<AudioSource>();
        laserNoise.clip = Clip("LaserHum", 2);
        laserNoise.enabled = false;
        receiver.gameObject.AddComponent<AudioReceiver>().laserNoise = laserNoise.gameObject;
        var basicDoor = Make("Door", 30, 1, 6).AddComponent<BasicDoor>();
        basicDoor.receiver = receiver.gameObject;
        basicDoor.startPos = Make("DoorStart", 0, 0, 0).transform;
        basicDoor.endPos = Make("DoorEnd", 0, 0, 0).transform;
        door = basicDoor.transform;
        var sliding = Make("SlidingDoor", 26, 1, 9, typeof(MeshRenderer)).AddComponent<BasicBasicDoor>();
        sliding.transform.localScale = new Vector3(2, 3, 0.2f);
        sliding.receiver = receiver;
        Dialogue(sliding.gameObject, "Power is back on the cargo deck.").doorTrigger = true;
        slidingDoor = sliding.transform;

        var box = Make("Box", 2.5f, 1, 1.5f, typeof(BoxCollider), typeof(PickupableObject));
        var cargo = box.AddComponent<CargoWrongBox>();
        var narration = new GameObject("Narration");
        narration.AddComponent<AudioSource>().clip = Clip("WrongCargo", 3);
        cargo.narration = Engine.Prefab(narration);
        cargo.narrationPos = Make("NarrationPos", 2.5f, 2, 3).transform;
        Dialogue(Make("CargoVoice", 0, 0, 0), "That cargo is not on the list.").boxTrigger = true;
        var voice = Make("VoiceTrigger", 2.5f, 1, 7, typeof(BoxCollider));
        voice.transform.localScale = new Vector3(4, 3, 1);
        voice.GetComponent<BoxCollider>().isTrigger = true;
        Dialogue(voice, "Follow the lights to the door.").colliderTrigger = true;

        lamp = Make("Lamp", 0, 3, 5, typeof(Light), typeof(LightFlicker)).GetComponent<Light>();
        var audio = Make("AudioManager", 0, 0, 0, typeof(AudioSource)).AddComponent<AudioManager>();
        audio.audioClipName = new[] { "Hum" };
        audio.audioClip = new[] { Clip("Hum", 1) };
        Make("Menu", 0, 0, 0, typeof(ButtonManager));
    }
}
