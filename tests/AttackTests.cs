/*
 * Checks how attackers are launched and what they do to the wall blocks, running the scene through
 * Play and Engine.Frame. One test launches every attacker at once with the Q key and checks where
 * each starts and that it moves. Another lets the controller launch on its own for 2000 frames and
 * matches each new attacker to a wall slot by its start point. The rest follow the Q arrows, the
 * second ram and the second claw against fixed entries of scene.blocks until the block is frozen,
 * burnt, bashed or dragged and the attacker is gone.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AttackTests
{
    [Fact]
    public void QPutsEveryAttackerAtItsPlaceHeadingForTheWalls()
    {
        Scene scene = Play.Start();
        Play.Key(KeyCode.Q);
        List<BatteringRam> rams = Play.All<BatteringRam>();
        List<Claw> claws = Play.All<Claw>();
        List<Rock> arrows = Play.All<Rock>();
        // Rams and claws come in pairs mirrored through the origin. The fire arrow starts at y -15
        // and the ice arrow at y 15, both on x 3.5.
        Assert.Equal(new Vector3(15, 1.5f, 0), rams[0].transform.position);
        Assert.Equal(new Vector3(-15, -1.5f, 0), rams[1].transform.position);
        Assert.Equal(new Vector3(20, 2.5f, 0), claws[0].transform.position);
        Assert.Equal(new Vector3(-20, -2.5f, 0), claws[1].transform.position);
        Assert.True(arrows[0].fire);
        Assert.Equal(new Vector3(3.5f, -15, 0), arrows[0].transform.position);
        Assert.True(arrows[1].ice);
        Assert.Equal(new Vector3(3.5f, 15, 0), arrows[1].transform.position);
        // Half a second later, attackers on the right must have moved to a smaller x and those on
        // the left to a larger x. The bottom arrow must have moved up and the top arrow down.
        Play.Seconds(0.5f);
        Assert.True(rams[0].transform.position.x < 15 && rams[1].transform.position.x > -15);
        Assert.True(claws[0].transform.position.x < 20 && claws[1].transform.position.x > -20);
        Assert.True(arrows[0].transform.position.y > -15 && arrows[1].transform.position.y < 15);
    }

    // Finds the slot an attacker was launched for, from where it starts and the slot's flags.
    static int Slot(GameController controller, GameObject attacker)
    {
        Vector3 at = attacker.transform.position;
        for (int i = 0; i < controller.walls.Length; i++)
        {
            GameController.wallTrack slot = controller.walls[i];
            bool arrow = attacker.GetComponent<Rock>() != null;
            // An arrow matches a slot on its x whose up flag is set when it starts at y -15, or
            // whose down flag is set when it starts at y 15. For example, an arrow at (3.5, -15)
            // fits a slot at x 3.5 with up true.
            if (arrow && slot.pos.x == at.x && ((at.y == -15 && slot.up) || (at.y == 15 && slot.down)))
            {
                return i;
            }
            // A ram or claw needs a horizontal slot on its y, with left set when it starts at a
            // positive x and right set when it starts at a negative x. So (15, 1.5) needs pos.y
            // 1.5 and left.
            if (!arrow && slot.horizontal && slot.pos.y == at.y && ((at.x > 0 && slot.left) || (at.x < 0 && slot.right)))
            {
                return i;
            }
        }
        return -1;
    }

    [Fact]
    public void AttackersLeaveReadySlotsAsTheirFlagsSayAndTheSlotWaits()
    {
        Scene scene = Play.Start();
        scene.controller.StartGame();
        HashSet<GameObject> seen = new HashSet<GameObject>();
        int launches = 0, downs = 0;
        for (int frame = 0; frame < 2000; frame++)
        {
            // The ready flags are copied before the frame, so a new attacker can be checked
            // against a slot that was ready before it appeared and is not ready after.
            bool[] ready = System.Array.ConvertAll(scene.controller.walls, slot => slot.ready);
            Engine.Frame();
            foreach (GameObject obj in Engine.objects.ToArray())
            {
                bool attacker = obj.GetComponent<Rock>() != null || obj.GetComponent<BatteringRam>() != null || obj.GetComponent<Claw>() != null;
                // seen counts each attacker once, on the first frame it is active.
                if (attacker && obj.activeSelf && seen.Add(obj))
                {
                    int slot = Slot(scene.controller, obj);
                    Assert.True(slot >= 0 && ready[slot] && !scene.controller.walls[slot].ready, obj.name + " at " + obj.transform.position);
                    launches++;
                    downs += scene.controller.walls[slot].down ? 1 : 0;
                }
            }
        }
        Assert.True(launches > 5 && downs > 0);
    }

    [Fact]
    public void ArrowsTakeHealthStickAndFreezeOrBurnTheBlock()
    {
        Scene scene = Play.Start();
        WallHealth top = scene.blocks[10], bottom = scene.blocks[24];
        Play.Key(KeyCode.Q);
        // The frozen sprite on blocks[10] and the fire on blocks[24] show which arrow struck which
        // block.
        Assert.True(Play.Until(() => top.frozenSprite.enabled && bottom.fire.isPlaying, 3));
        Assert.Equal(top.woodSprites[0], top.rend.sprite);
        // One hit leaves the top block on woodSprites[0], with a health colour 60% of the way from
        // medHealth to fullHealth.
        Assert.Equal(Color.Lerp(top.medHealth, top.fullHealth, 0.6f), top.healthImage.color);
        Color burning = bottom.healthImage.color;
        Play.Seconds(2);
        Assert.NotEqual(burning, bottom.healthImage.color);

        // A further arrow is placed by hand at the ice arrow's start, turned -90 degrees and aimed
        // straight down through direction1.
        Rock arrow = Object.Instantiate(scene.controller.arrow, new Vector3(3.5f, 15, 0), Quaternion.Euler(0, 0, -90)).GetComponent<Rock>();
        arrow.direction1 = new Vector2(0, -1);
        Assert.True(Play.Until(() => arrow.arrow.isPlaying, 3));
        Vector3 stuck = arrow.transform.position;
        // Its sound playing marks the moment it sticks, and this second hit moves the block to
        // woodSprites[2].
        Assert.Equal(top.woodSprites[2], top.rend.sprite);
        // The stuck arrow must not move for 1.9 seconds and must be destroyed within the next 0.2
        // seconds.
        Play.Seconds(1.9f);
        Assert.Equal(stuck, arrow.transform.position);
        Play.Seconds(0.2f);
        Assert.True(arrow == null);
    }

    [Fact]
    public void RamBashesTheWallUntilTheBlockBreaks()
    {
        Scene scene = Play.Start();
        WallHealth block = scene.blocks[29];
        Play.Key(KeyCode.Q);
        BatteringRam ram = Play.All<BatteringRam>()[1];
        Rigidbody2D body = ram.GetComponent<Rigidbody2D>();
        // The loop ends once the block leaves its resting x (seat) or after 500 frames. farthest
        // starts at the ram's spawn x of -15.
        float seat = block.transform.position.x, farthest = -15;
        bool backedOff = false;
        for (int i = 0; i < 500 && block.transform.position.x == seat; i++)
        {
            Engine.Frame();
            float x = ram.transform.position.x;
            // Speed may never exceed maxSpeedWalk in state 0, or maxSpeedAttack in any other
            // state, with 0.001 of slack for float error.
            Assert.True(body.velocity.magnitude <= (ram.state == 0 ? ram.maxSpeedWalk : ram.maxSpeedAttack) + 0.001f);
            // farthest is the largest x reached so far, capped at 0 by the Clamp. A later x below
            // it means the ram moved back from the wall.
            backedOff |= x < farthest;
            farthest = Mathf.Clamp(x, farthest, 0);
        }
        Assert.True(backedOff);
        // The first bash pushes the block 0.1 to the right, to three decimal places, plays bash1
        // and leaves the ram in state 2.
        Assert.Equal(seat + 0.1f, block.transform.position.x, 3);
        Assert.True(ram.bash1.isPlaying);
        Assert.Equal(2, ram.state);
        // Later bashes push the block past seat + 0.15. Once the ram is gone, the block is back at
        // its seat with its images hidden and its repair UI shown.
        Assert.True(Play.Until(() => block.transform.position.x > seat + 0.15f, 3));
        Assert.True(Play.Until(() => ram == null, 30));
        Assert.Equal(seat, block.transform.position.x);
        Assert.False(block.images.activeSelf);
        Assert.True(block.repairUI.activeSelf);
        Assert.Equal(scene.Broken(), scene.healthBar.deadCount);
    }

    [Fact]
    public void ClawDragsItsBlockOutUntilItBreaks()
    {
        Scene scene = Play.Start();
        WallHealth block = scene.blocks[28];
        Play.Key(KeyCode.Q);
        GameObject claw = Play.All<Claw>()[1].gameObject;
        // The claw must grab blocks[28] and be stored as savedClaw, and within a second it has
        // dragged the block left of -6.6.
        Assert.True(Play.Until(() => block.grabbed, 5));
        Assert.Equal(claw, block.savedClaw);
        Play.Seconds(1);
        Assert.True(block.transform.position.x < -6.6f);
        Assert.True(Play.Until(() => claw == null, 5));
        // After the claw is gone, the block stands at -6.5 again and deadCount agrees with
        // scene.Broken().
        Assert.Equal(-6.5f, block.transform.position.x);
        Assert.True(block.repairUI.activeSelf);
        Assert.Equal(scene.Broken(), scene.healthBar.deadCount);
    }
}
