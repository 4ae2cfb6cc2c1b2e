/*
 * Base of every test class. Its constructor clears the Engine so each test starts from an empty
 * scene. Its helpers build players, devices and lasers, feed input, and advance time in fixed
 * frames of Step seconds. The assembly attribute turns off parallel runs, since all tests share
 * the static Engine and Input.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test begins with an empty scene and plays the host: it builds objects, feeds input and runs
/// frames.
/// </summary>
public abstract class Scene
{
    /// <summary>
    /// 0.125 is exact in binary, so sums of frames reach times like 3.25 without rounding drift.
    /// </summary>
    protected const float Step = 0.125f;

    protected Scene() => Engine.Clear();

    protected static GameObject Make(string name, float x, float y, float z, float yaw = 0)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        go.transform.localEulerAngles = new Vector3(0, yaw, 0);
        return go;
    }

    protected static void Run(float seconds)
    {
        // Frame counts are rounded rather than truncated: Run(0.3f) runs 2 frames (2.4 rounds
        // down), and Run(1 - 2 * Step) runs 6.
        for (int frames = (int)System.Math.Round(seconds / Step); frames > 0; frames--)
            Engine.Frame(Step);
    }

    /// <summary>
    /// The button is held for exactly one frame, and the press advances time by one Step.
    /// </summary>
    protected static void Press(string button)
    {
        Input.SetButton(button, true);
        Engine.Frame(Step);
        Input.SetButton(button, false);
    }

    /// <summary>
    /// Counts output lines that begin with the prefix, so Said("sound: ") counts every sound
    /// played.
    /// </summary>
    protected static int Said(string start) => Engine.Output.Count(line => line.StartsWith(start));

    /// <summary>
    /// At 1000 samples per second and one channel, the clip lasts the given number of seconds.
    /// </summary>
    protected static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);

    protected static Material Mat(float r, float g, float b) => new Material { color = new Color(r, g, b) };

    /// <summary>The player, facing +z, with its camera, and the dialogue text of the scene.</summary>
    protected static GameObject Player(float x, float y, float z)
    {
        var player = Make("Player", x, y, z);
        player.tag = "Player";
        player.AddComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
        player.AddComponent<PlayerInteract>();
        player.AddComponent<PlayerController>();
        player.AddComponent<GravitySwapController>();
        // The camera starts 0.8 above the player, the rest height the shake test checks. It is
        // parented after placing, so it keeps that spot in the world.
        var camera = Make("Camera", x, y + 0.8f, z);
        camera.transform.parent = player.transform;
        player.AddComponent<ScreenShake>().camTransform = camera.transform;
        new GameObject("TextInGame").AddComponent<Text>();
        return player;
    }

    protected static string Shown => GameObject.Find("TextInGame").GetComponent<Text>().text;

    /// <summary>
    /// The yaw turns the device about y, which sets the direction its beam leaves in. T has to
    /// bring a LineRenderer along, since it is read straight after AddComponent.
    /// </summary>
    protected static T Device<T>(string name, float x, float z, float yaw, Material material = null) where T : Electronic
    {
        var go = Make(name, x, 0, z, yaw);
        go.AddComponent<BoxCollider>();
        var device = go.AddComponent<T>();
        go.GetComponent<LineRenderer>().material = material;
        return device;
    }

    /// <summary>A projector at the origin beaming along +z to a receiver 5 units on.</summary>
    protected static ElectronicReciever Laser()
    {
        Device<ElectronicProjector>("Projector", 0, 0, 0, Mat(1, 0, 0)).range = 20;
        return Device<ElectronicReciever>("Receiver", 0, 5, 0);
    }

    /// <summary>A wall across the laser's beam.</summary>
    protected static GameObject Block()
    {
        var wall = Make("Wall", 0, 0, 2.5f);
        wall.AddComponent<BoxCollider>();
        return wall;
    }
}
