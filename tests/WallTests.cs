/*
 * Checks how clicks push back and repair blocks, how G and T toggle fire and frost, how fire and
 * freeze timers act at their limits, and how broken blocks drain castle health. After Q, rams and
 * claws appear and move or break blocks, and tests wait for those effects with Until before
 * acting.
 */
using UnityEngine;
using Xunit;

public class WallTests
{
    [Fact]
    public void ClicksPushABlockBackAndRepairABrokenOne()
    {
        Scene scene = Play.Start();
        WallHealth bashed = scene.blocks[29], clawed = scene.blocks[28];
        Play.Key(KeyCode.Q);
        GameObject ram = Play.All<BatteringRam>()[1].gameObject;
        // Waits for the ram to push block 29 out past x -6.35 from its seat at -6.5.
        Assert.True(Play.Until(() => bashed.transform.position.x > -6.35f, 10));
        Play.Place(scene.player, -5.5f, -1.5f);
        Play.Click(0, -6.5f, -1.5f);
        Play.Seconds(0.02f);
        // From close range the first click leaves the block 0.05 short of its seat, and the second
        // seats it exactly, which also destroys the ram.
        Assert.Equal(-6.5f + 0.05f, bashed.transform.position.x, 3);
        Play.Click(0, -6.5f, -1.5f);
        Play.Seconds(0.02f);
        Assert.Equal(-6.5f, bashed.transform.position.x);
        Assert.True(ram == null);

        // Block 28 is broken once its repair UI shows. G and T then leave it both burning and
        // frozen.
        Assert.True(Play.Until(() => clawed.repairUI.activeSelf, 10));
        Play.Key(KeyCode.G);
        Play.Key(KeyCode.T);
        Play.Seconds(1);
        float drain = scene.healthBar.deadCount;
        // Two repair clicks are not enough. The third restores the block and clears fire and frost
        // on it alone, while neighbour 27 keeps both, and the broken count drops by one.
        Play.Click(0, -6.5f, -2.5f);
        Play.Click(0, -6.5f, -2.5f);
        Assert.True(clawed.repairUI.activeSelf);
        Play.Click(0, -6.5f, -2.5f);
        Assert.True(clawed.images.activeSelf);
        Assert.False(clawed.repairUI.activeSelf);
        Assert.Equal(clawed.fullHealth, clawed.healthImage.color);
        Assert.False(clawed.fire.isPlaying);
        Assert.False(clawed.frozenSprite.enabled);
        Assert.True(scene.blocks[27].fire.isPlaying && scene.blocks[27].frozenSprite.enabled);
        Assert.Equal(drain - 1, scene.healthBar.deadCount);
    }

    [Fact]
    public void ClicksOnlyMoveAPushedInBlockFromCloseWithEmptyHands()
    {
        Scene scene = Play.Start();
        WallHealth block = scene.blocks[29];
        Play.Place(scene.player, -5.5f, -1.5f);
        // Block 29 is still seated, so a click does not move it.
        Play.Click(0, -6.5f, -1.5f);
        Play.Seconds(0.04f);
        Assert.Equal(-6.5f, block.transform.position.x);
        Play.Key(KeyCode.Q);
        Assert.True(Play.Until(() => block.transform.position.x > -6.45f, 10));
        float pushed = block.transform.position.x;
        // From (-4, -0.5) the click is too far away, and later the held broom blocks it, so the
        // pushed block stays put both times.
        Play.Place(scene.player, -4, -0.5f);
        Play.Click(0, -6.5f, -1.5f);
        Play.Seconds(0.02f);
        Assert.Equal(pushed, block.transform.position.x);
        Play.Take(scene, scene.broom);
        Play.Place(scene.player, -5.5f, -1.5f);
        Play.Click(0, -6.5f, -1.5f);
        Play.Seconds(0.02f);
        Assert.Equal(pushed, block.transform.position.x);
    }

    [Fact]
    public void GAndTLightFreezeAndUndoEveryBlockAndTheTimerCrossesItsLimits()
    {
        Scene scene = Play.Start();
        // Each G press toggles fire on every block, and each T press toggles frost.
        Play.Key(KeyCode.G);
        Assert.All(scene.blocks, block => Assert.True(block.fire.isPlaying));
        Play.Key(KeyCode.G);
        Assert.All(scene.blocks, block => Assert.False(block.fire.isPlaying));
        Play.Key(KeyCode.T);
        Assert.All(scene.blocks, block => Assert.True(block.frozenSprite.enabled));
        Play.Key(KeyCode.T);
        Assert.All(scene.blocks, block => Assert.False(block.frozenSprite.enabled));

        WallHealth hot = scene.blocks[5], frozen = scene.blocks[6];
        // A timer 0.1 below fireLimit stays unlit over 5 frames. Set 0.1 above, it lights within
        // one frame.
        hot.fireTimer = hot.fireLimit - 0.1f;
        Play.Seconds(0.1f);
        Assert.False(hot.fire.isPlaying);
        hot.fireTimer = hot.fireLimit + 0.1f;
        Play.Seconds(0.02f);
        Assert.True(hot.fire.isPlaying);
        frozen.Freeze();
        // Frost uses the same fireTimer, checked against freezeLimit. Just above the limit the
        // block thaws in one frame.
        frozen.fireTimer = frozen.freezeLimit - 0.1f;
        Play.Seconds(0.1f);
        Assert.True(frozen.frozenSprite.enabled);
        frozen.fireTimer = frozen.freezeLimit + 0.1f;
        Play.Seconds(0.02f);
        Assert.False(frozen.frozenSprite.enabled);
    }

    [Fact]
    public void BrokenBlocksDrainTheCastleAndTheBarsFollow()
    {
        Scene scene = Play.Start();
        Play.Key(KeyCode.Q);
        // Waits up to 10 seconds for two broken blocks.
        Assert.True(Play.Until(() => scene.Broken() == 2, 10));
        Assert.Equal(2, scene.healthBar.deadCount);
        float health = scene.healthBar.health;
        Play.Seconds(1);
        // Over one second health falls by 2 × 50 / 60 ≈ 1.667, which is 50 / 60 per broken block
        // per second.
        Assert.Equal(health - 2 * 50f / 60f, scene.healthBar.health, 2);
        // The red bar is health out of 100, and the black bar stays above it.
        Assert.Equal(scene.healthBar.health / 100, scene.healthBar.redBar.fillAmount, 4);
        Assert.True(scene.healthBar.blackBar.fillAmount > scene.healthBar.redBar.fillAmount);
    }

    [Fact]
    public void EveryBreakRaisesTheDrainOnceHoweverOftenItRepeats()
    {
        Scene scene = Play.Start();
        WallHealth shot = scene.blocks[5], pushed = scene.blocks[6];
        // Losing all health and being pushed down a unit each count as a break within one frame.
        // The pushed block ends at y 3.5.
        shot.LoseHealth(100);
        pushed.transform.position = pushed.transform.position - new Vector3(0, 1, 0);
        Play.Seconds(0.02f);
        Assert.Equal(2, scene.healthBar.deadCount);
        Assert.True(shot.breaks.isPlaying && pushed.breaks.isPlaying);
        Assert.Equal(3.5f, pushed.transform.position.y);
        // Further damage and pushes on blocks already broken leave the count at 2, so each block
        // adds to the drain only once.
        shot.LoseHealth(20);
        shot.transform.position = shot.transform.position - new Vector3(0, 1, 0);
        pushed.LoseHealth(100);
        Play.Seconds(0.04f);
        Assert.Equal(2, scene.healthBar.deadCount);
        Assert.True(shot.repairUI.activeSelf && pushed.repairUI.activeSelf);
    }
}
