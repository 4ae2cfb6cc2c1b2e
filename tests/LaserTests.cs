/*
 * Checks the laser devices. A projector's beam is followed through redirectors and forcefields to
 * a receiver, and tests read receiver.powered plus the beam's line end points and materials. Later
 * tests cover what doors, a laser noise and a door dialogue do as that power comes and goes. Walls
 * with a BoxCollider placed across the beam cut the power, and destroying them restores it.
 */
using UnityEngine;
using Xunit;

/// <summary>The laser chain and what its power drives.</summary>
public class LaserTests : Scene
{
    [Fact]
    public void ChainPowersReceiverUntilBlocked()
    {
        // Lines are expected to take ValueHolder's winMaterial while the chain reaches the
        // receiver, and to lose it when blocked. The projector itself starts red.
        var win = Mat(0, 1, 0);
        new GameObject("Values").AddComponent<ValueHolder>().winMaterial = win;
        var projector = Device<ElectronicProjector>("Projector", 0, 0, 0, Mat(1, 0, 0));
        projector.range = 20;
        // The redirector at (0, 5) is turned 90°, so it sends the beam along +x to the receiver at
        // (5, 5). The end points below, z = 5 and then x = 5, follow from that.
        var redirector = Device<ElectronicRedirector>("Redirector", 0, 5, 90);
        var receiver = Device<ElectronicReciever>("Receiver", 5, 5, 0);
        Run(0.5f);

        Assert.True(receiver.powered);
        Assert.Equal("(0.00, 0.00, 5.00)", projector.myLRend.GetPosition(1).ToString());
        Assert.Equal("(5.00, 0.00, 5.00)", redirector.myLRend.GetPosition(1).ToString());
        Assert.Same(win, projector.myLRend.material);
        Assert.Same(win, redirector.myLRend.material);

        var wall = Make("Wall", 2.5f, 0, 5);
        wall.AddComponent<BoxCollider>();
        // The wall is not noticed at once: the receiver stays powered for updatesToUpdate frames
        // and loses power within three more. The redirector's beam then ends at x = 2, the near
        // face of the unit wall centred at 2.5.
        for (int i = 0; i < receiver.updatesToUpdate; i++)
            Engine.Frame(Step);
        Assert.True(receiver.powered);
        Run(3 * Step);
        Assert.False(receiver.powered);
        Assert.Equal("(2.00, 0.00, 5.00)", redirector.myLRend.GetPosition(1).ToString());
        Assert.NotSame(win, redirector.myLRend.material);

        // Removing the wall restores power within 0.25 s (2 frames).
        Object.Destroy(wall);
        Run(0.25f);
        Assert.True(receiver.powered);
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(0, false)]
    public void ForcefieldPassesOnlyItsColour(float red, bool passes)
    {
        Device<ElectronicProjector>("Projector", 0, 0, 0, Mat(1, 0, 0)).range = 20;
        // Red 1 makes the filter red, matching the red projector. Red 0 makes it blue, which is
        // expected to stop the beam before the receiver at z = 10.
        Device<ElectronicForcefield>("Forcefield", 0, 5, 0).materialToMatch = Mat(red, 0, 1 - red);
        var receiver = Device<ElectronicReciever>("Receiver", 0, 10, 0);
        Run(0.5f);

        Assert.Equal(passes, receiver.powered);
    }

    [Fact]
    public void BasicDoorRisesWhilePowered()
    {
        var receiver = Laser();
        var door = Make("Door", 10, 0, 0).AddComponent<BasicDoor>();
        door.receiver = receiver.gameObject;
        // Start and End are new objects at the origin, so the expected height of 5 does not come
        // from their positions.
        door.startPos = new GameObject("Start").transform;
        door.endPos = new GameObject("End").transform;
        Run(1);
        Assert.Equal(5, door.transform.position.y);

        Block();
        Run(2);
        Assert.Equal(0, door.transform.position.y);
    }

    [Fact]
    public void BasicBasicDoorSlidesByItsWidth()
    {
        var receiver = Laser();
        var door = Make("Door", 10, 0, 0).AddComponent<BasicBasicDoor>();
        door.gameObject.AddComponent<MeshRenderer>();
        // At a width of 2, the door is expected to slide 1 unit per second and stop at x = 12, one
        // full width from where it started.
        door.transform.localScale = new Vector3(2, 3, 0.2f);
        door.receiver = receiver;
        Run(1);
        Assert.Equal(11, door.transform.position.x, 3);
        Run(1);
        Assert.Equal(12, door.transform.position.x, 3);

        Block();
        Run(2);
        // The power goes after 7 of these 16 frames; the other 9 slide it back.
        Assert.Equal(12 - 9 * Step, door.transform.position.x, 3);
    }

    [Fact]
    public void BoxColliderDoorSlidesByTheColliderWidthOnce()
    {
        var door = Make("Door", 10, 0, 0).AddComponent<BasicBasicDoor>();
        // A BoxCollider replaces the MeshRenderer here, and the door still slides 2 units and no
        // further after 3 s.
        door.gameObject.AddComponent<BoxCollider>();
        door.transform.localScale = new Vector3(2, 3, 0.2f);
        door.receiver = Laser();
        Run(3);

        Assert.Equal(12, door.transform.position.x, 3);
    }

    [Fact]
    public void LaserNoiseFollowsThePower()
    {
        var receiver = Laser();
        receiver.gameObject.AddComponent<AudioReceiver>().laserNoise = new GameObject("Noise");
        var noise = receiver.GetComponent<AudioReceiver>().laserNoise.AddComponent<AudioSource>();
        noise.clip = Clip("Laser", 1);
        // The noise source starts disabled. Power is expected to enable it and play its clip once
        // within 0.5 s.
        noise.enabled = false;
        Run(0.5f);
        Assert.True(noise.enabled);
        Assert.Equal(1, Said("sound: Laser"));

        Block();
        Run(2);
        Assert.False(noise.enabled);
    }

    [Fact]
    public void PoweredDoorShowsItsDialogueOnce()
    {
        Player(20, 0, 0);
        var door = Make("Door", 10, 0, 0).AddComponent<BasicBasicDoor>();
        door.receiver = Laser();
        var dialogue = door.gameObject.AddComponent<DialogueController>();
        dialogue.doorTrigger = true;
        dialogue.dialogue = "Power is back.";
        dialogue.durationTime = 2;
        // Power reaching the door shows its line and plays one sound. After 2.5 s the text is a
        // single space, and "Door Powered" is still logged only once.
        Run(1);
        Assert.Equal("Power is back.", Shown);
        Assert.Equal(1, Said("sound: "));
        Assert.Equal(1, Said("log: Door Powered"));

        Run(1.5f);
        Assert.Equal(" ", Shown);
        Assert.Equal(1, Said("log: Door Powered"));
    }

    [Fact]
    public void DoorDialogueWithoutReceiverWarns()
    {
        Player(20, 0, 0);
        var door = Make("Door", 10, 0, 0).AddComponent<BasicBasicDoor>();
        // The disabled door has no receiver, so in its first frame the dialogue is expected to
        // warn and leave the text null.
        door.enabled = false;
        door.gameObject.AddComponent<DialogueController>().doorTrigger = true;
        Engine.Frame(Step);

        Assert.Contains("warning: Electronic Reciever is Null", Engine.Output);
        Assert.Null(Shown);
    }
}
