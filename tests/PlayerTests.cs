/*
 * Checks player-side scripts: footstep sounds while the player walks, runs and swaps gravity, and
 * carrying a PickupableObject box. It also covers the narration a wrong box spawns and a dialogue
 * tied to picking a box up. Box places such a box straight ahead of a player at the origin.
 */
using UnityEngine;
using Xunit;

/// <summary>Footsteps, the gravity swap and carrying boxes.</summary>
public class PlayerTests : Scene
{
    static GameObject Box(float z)
    {
        var box = Make("Box", 0, 0, z);
        box.AddComponent<BoxCollider>();
        box.AddComponent<PickupableObject>();
        return box;
    }

    [Fact]
    public void FootstepsFollowWalkingRunningAndGravity()
    {
        var player = Player(0, 0, 0);
        player.AddComponent<AudioSource>();
        var walking = player.AddComponent<AudioWalking>();
        walking.player = player;
        walking.footSteps = new[] { Clip("Step1", 0.5f), Clip("Step2", 0.5f), Clip("Step3", 0.5f) };
        // Standing still gives no steps. Walking for 2 s gives 4 and running for 2 s gives 8 more,
        // which is one step per 0.5 s walking and one per 0.25 s running.
        Run(1);
        Assert.Equal(0, Said("sound: "));

        Input.SetAxis("Vertical", 1);
        Run(2);
        Assert.Equal(4, Said("sound: "));
        Input.SetButton("Fire3", true);
        Run(2);
        Assert.Equal(12, Said("sound: "));
        // No two neighbouring output lines are equal, so the same step clip is never expected
        // twice in a row.
        for (int i = 1; i < Engine.Output.Count; i++)
            Assert.NotEqual(Engine.Output[i - 1], Engine.Output[i]);

        Input.SetButton("Fire3", false);
        Input.SetAxis("Vertical", 0);
        Run(1);
        // Fire2 is expected to turn gravity upward, with the 13th step landing only in the last
        // two frames of that second. Forward staying +z while right becomes -x means the player is
        // rolled 180° about z.
        Input.SetAxis("Horizontal", 1);
        Press("Fire2");
        Run(1 - 2 * Step);
        Assert.Equal(12, Said("sound: "));
        Assert.True(Physics.gravity.y > 0);
        Run(2 * Step);
        Assert.Equal(13, Said("sound: "));
        Assert.True(Vector3.Distance(Vector3.forward, player.transform.forward) < 0.001f);
        Assert.True(Vector3.Distance(-Vector3.right, player.transform.right) < 0.001f);
    }

    [Fact]
    public void CarriedWrongBoxSpawnsItsNarrationOnce()
    {
        var player = Player(0, 0, 0);
        var box = Box(2);
        var narration = new GameObject("Narration");
        narration.AddComponent<AudioSource>().clip = Clip("WrongBox", 2);
        var cargo = box.AddComponent<CargoWrongBox>();
        cargo.narration = Engine.Prefab(narration);
        cargo.narrationPos = Make("NarrationPos", 3, 2, 1).transform;
        // One frame runs before the press, which is expected to select the box at z = 2.
        Run(Step);
        Press("Fire1");
        Assert.Same(box.GetComponent<PickupableObject>(), player.GetComponent<PlayerController>().selected);

        // Moving the player 4 along x carries the box to (4, 0, 2), so it keeps its offset. The
        // wrong box plays its narration once, from a clone placed at narrationPos.
        player.transform.position = new Vector3(4, 0, 0);
        Run(1);
        Assert.Equal(new Vector3(4, 0, 2), box.transform.position);
        Assert.Equal(1, Said("sound: WrongBox"));
        Assert.Equal(cargo.narrationPos.position, GameObject.Find("Narration(Clone)").transform.position);

        // The second press drops the box. After the player moves back, the box has no parent and
        // stays where it was left.
        Press("Fire1");
        player.transform.position = Vector3.zero;
        Run(Step);
        Assert.Null(box.transform.parent);
        Assert.Equal(new Vector3(4, 0, 2), box.transform.position);
    }

    [Fact]
    public void PickingUpABoxShowsItsDialogue()
    {
        Player(0, 0, 0);
        Box(2);
        var dialogue = new GameObject("Cargo").AddComponent<DialogueController>();
        dialogue.boxTrigger = true;
        dialogue.dialogue = "That one is not yours.";
        dialogue.durationTime = 10;
        // Before any pickup nothing is shown, and a "Didn't pickup box" log is expected.
        Run(0.5f);
        Assert.Null(Shown);
        Assert.Contains("log: Didn't pickup box", Engine.Output);

        Press("Fire1");
        Run(1);
        Assert.Equal("That one is not yours.", Shown);
        Assert.Equal(1, Said("log: Box Picked Up"));
    }
}
