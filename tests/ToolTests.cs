/*
 * Checks the torch, broom and plunger against wall blocks, each on a fresh scene from Play.Start
 * with time advanced in 0.02-second frames. Player positions are picked to stand next to the
 * indexed block under test.
 */
using UnityEngine;
using Xunit;

public class ToolTests
{
    [Fact]
    public void TheTorchLightsAtTheFirepitHeatsABlockUntilItBurnsAndGoesOut()
    {
        Scene scene = Play.Start();
        WallHealth block = scene.blocks[37];
        Play.Take(scene, scene.torch);
        // Stepping onto (4, -1.5) lights the torch and sets its fire range burning.
        Play.Place(scene.player, 4, -1.5f);
        Assert.True(scene.torch.fire.isPlaying && scene.torch.firerange.onFire);
        Play.Place(scene.player, 5.5f, 0.5f);
        Play.Seconds(0.5f);
        // Half a second beside block 37 is not enough to ignite it. Within the next 3 seconds it
        // must catch.
        Assert.False(block.fire.isPlaying);
        Assert.True(Play.Until(() => block.fire.isPlaying, 3));
        // Waiting until Time.time reaches 9.5 ties the check to total game time, not to when the
        // block caught. The torch must go out between 9.5 and 10.5 seconds.
        Play.Seconds(9.5f - Time.time);
        Assert.True(scene.torch.fire.isPlaying);
        Play.Seconds(1);
        Assert.False(scene.torch.fire.isPlaying || scene.torch.firerange.onFire);
    }

    [Fact]
    public void ABroomSwingShakesTheBlockItTouchesWhichSettlesBack()
    {
        Scene scene = Play.Start();
        Transform images = scene.blocks[37].images.transform;
        Vector3 rest = images.localPosition;
        Play.Take(scene, scene.broom);
        Play.Place(scene.player, 5.5f, 0.5f);
        Play.Tap("Horizontal", 1);
        Play.Tap("Attack", 1);
        // Two frames after the swing, only block 37, the one touched, is displaced. Block 35 is
        // compared against block 37's rest position, which assumes both rest at the same local
        // offset.
        Play.Seconds(0.04f);
        Assert.NotEqual(rest, images.localPosition);
        Assert.Equal(rest, scene.blocks[35].images.transform.localPosition);
        Play.Seconds(1);
        Assert.Equal(rest, images.localPosition);
    }

    [Fact]
    public void ThePlungerPullsAClawedBlockBackToItsSeat()
    {
        Scene scene = Play.Start();
        WallHealth block = scene.blocks[39];
        // After Q at least one Claw is active, and the first found is kept for the null check at
        // the end.
        Play.Key(KeyCode.Q);
        GameObject claw = Play.All<Claw>()[0].gameObject;
        Play.Take(scene, scene.plunger);
        Play.Place(scene.player, 5.5f, 2.5f);
        Play.Tap("Horizontal", 1);
        Assert.True(Play.Until(() => block.transform.position.x > 6.8f, 5));
        // Clearing ready lets the test check that seating the block sets it again.
        scene.controller.walls[39].ready = false;
        Play.Tap("Attack", 1);
        Assert.True(Play.Until(() => scene.player.pulling, 1));
        Assert.True(scene.player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("PullR"));
        // While pulling, the player is held 1.2 to the left of and 0.3 above the block.
        Assert.Equal(block.transform.position + new Vector3(-1.2f, 0.3f, 0), scene.player.transform.position);
        float x = block.transform.position.x;
        Play.Click(0, 0, -50);
        Play.Seconds(0.02f);
        // One left click and one frame move the block 0.3 back toward its seat.
        Assert.Equal(x - 0.3f, block.transform.position.x, 1);
        // Clicks repeat each frame until the claw is destroyed. A destroyed Unity object compares
        // equal to null.
        Assert.True(Play.Until(() => { Play.Click(0, 0, -50); return claw == null; }, 1));
        Assert.Equal(6.5f, block.transform.position.x);
        Assert.False(scene.player.pulling || block.grabbed);
        Assert.True(scene.controller.walls[39].ready);
    }
}
