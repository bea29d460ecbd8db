/*
 * Checks the player's walking, tool pickup, swings, bucket pours, throws, wood repairs and death
 * by driving input through the Play helpers and then reading player, tool and block state. Each
 * test begins with Play.Start, which resets the engine and builds a fresh scene, so a second Start
 * inside a test checks an independent setup. Time moves only in 0.02-second frames, so a
 * 0.3-second wait is 15 frames. An axis set with Input.SetAxis stays held until reset, while Tap
 * clears it after one frame.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// Reads only animator layer 0, and only after the frame that switched the state has run.
    /// </summary>
    static bool Playing(Scene scene, string state)
    {
        return scene.player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName(state);
    }

    [Fact]
    public void HoldingAnAxisWalksUnderMaxSpeedAndAWallStopsIt()
    {
        Scene scene = Play.Start();
        Rigidbody2D body = scene.player.rBody;
        Input.SetAxis("Horizontal", 1);
        // One second is 50 frames of held input. Passing x 2 and reaching at least 3.5 speed shows
        // the player has accelerated close to the cap.
        Play.Seconds(1);
        Assert.True(scene.player.transform.position.x > 2);
        // The cap comes before the step's own push, which adds at most 0.1.
        Assert.InRange(body.velocity.x, 3.5f, scene.player.maxSpeed + 0.11f);
        Assert.True(Playing(scene, "WalkR"));
        Input.SetAxis("Horizontal", 0);
        // Five frames without input must bring speed under 3 and the idle animation back, so the
        // player slows down rather than coasting.
        Play.Seconds(0.1f);
        Assert.True(body.velocity.x < 3);
        Assert.True(Playing(scene, "IdleRight"));
        Input.SetAxis("Horizontal", 1);
        // Three seconds at 3.5 or more would carry the player far past 5.6. The narrow range shows
        // something in the scene holds it at that spot.
        Play.Seconds(3);
        Assert.InRange(scene.player.transform.position.x, 5.5f, 5.6f);
    }

    [Fact]
    public void EmptyHandsTakeOneToolAndTheWoodPileGivesTheBundle()
    {
        Scene scene = Play.Start();
        // Take places the player on the pickup and runs one more frame. The held tool hangs 0.42
        // below the player with its CollisionBox collider off.
        Play.Take(scene, scene.plunger);
        Assert.Equal(scene.plunger.gameObject, scene.player.selectedObject);
        Assert.Equal(scene.player.transform.position - new Vector3(0, 0.42f, 0), scene.plunger.transform.position);
        Assert.False(scene.plunger.CollisionBox.GetComponent<BoxCollider2D>().enabled);
        // With the plunger in hand the broom is not taken, and its box stays enabled, so only one
        // tool is held at a time.
        Play.Take(scene, scene.broom);
        Assert.Equal(scene.plunger.gameObject, scene.player.selectedObject);
        Assert.True(scene.broom.CollisionBox.GetComponent<BoxCollider2D>().enabled);

        scene = Play.Start();
        // The wood pile hands over the shameWood bundle, which is activated and parented to the
        // player rather than picked up from the ground.
        Play.Take(scene, scene.woodPile.transform);
        Assert.Equal(scene.shameWood, scene.player.selectedObject);
        Assert.True(scene.shameWood.activeSelf);
        Assert.Equal(scene.player.transform, scene.shameWood.transform.parent);
    }

    [Fact]
    public void SwingingStepsTheToolThroughItsStabAndHangsItAgain()
    {
        Scene scene = Play.Start();
        Play.Take(scene, scene.broom);
        // The tap sets the facing to right, so the attack plays the right-hand stab.
        Play.Tap("Horizontal", 1);
        Play.Tap("Attack", 1);
        Assert.True(Playing(scene, "StabRight"));
        Assert.Equal(scene.player.transform, scene.broom.transform.parent);
        Assert.True(scene.broom.GetComponent<BoxCollider2D>().isTrigger);
        // At 15 frames into the swing the broom must sit exactly at its third right-hand position.
        Play.Seconds(0.3f);
        Assert.Equal(scene.player.broomPositionsRight[2], scene.broom.transform.localPosition);
        // At 1.05 seconds the swing is over. The broom is unparented, solid and on its hinge
        // again.
        Play.Seconds(0.75f);
        Assert.Null(scene.broom.transform.parent);
        Assert.False(scene.broom.GetComponent<BoxCollider2D>().isTrigger);
        Assert.True(scene.broom.GetComponent<HingeJoint2D>().enabled);

        scene = Play.Start();
        Play.Take(scene, scene.torch);
        Play.Tap("Horizontal", 1);
        // The torch does not stab. After the attack it has no parent.
        Play.Tap("Attack", 1);
        Assert.False(Playing(scene, "StabRight"));
        Assert.Null(scene.torch.transform.parent);
    }

    [Fact]
    public void TheBucketFillsAtTheTubAndPoursOnceOnABurningBlock()
    {
        Scene scene = Play.Start();
        Play.Take(scene, scene.bucket);
        SpriteRenderer sprite = scene.bucket.GetComponent<SpriteRenderer>();
        // Standing at (0, -1.5), the tub spot, switches the bucket to sprite 8. G then lights the
        // blocks so the pour has fires to put out.
        Play.Place(scene.player, 0, -1.5f);
        Assert.Equal(scene.player.bucketSprites[8], sprite.sprite);
        Play.Key(KeyCode.G);
        Play.Place(scene.player, 0, 2.5f);
        // The tap faces the player up before the attack, so the pour lands on the row above.
        Play.Tap("Vertical", 1);
        Play.Tap("Attack", 1);
        Play.Seconds(0.3f);
        Assert.Equal(scene.player.bucketSprites[2], sprite.sprite);
        Play.Seconds(0.2f);
        Assert.True(scene.bucket.waterHitbox.GetComponent<BoxCollider2D>().enabled);
        // At 0.5 seconds the water hitbox is on. Blocks 6 and 7 are out and block 6 is shaken,
        // while block 3 still burns, so the pour reaches only some blocks.
        Assert.False(scene.blocks[6].fire.isPlaying || scene.blocks[7].fire.isPlaying);
        Assert.NotEqual(Vector3.zero, scene.blocks[6].images.transform.localPosition);
        Assert.True(scene.blocks[3].fire.isPlaying);
        Play.Seconds(0.6f);
        Assert.False(scene.bucket.waterHitbox.GetComponent<BoxCollider2D>().enabled);
        // After the pour the bucket holds no water, so the next attack lets it go instead of
        // pouring again.
        Play.Tap("Attack", 1);
        Assert.Null(scene.bucket.transform.parent);
    }

    [Fact]
    public void AFillDoesNotStackPours()
    {
        Scene scene = Play.Start();
        Play.Take(scene, scene.bucket);
        // Visiting the tub twice, with a step away in between, must still give only one pour: the
        // first attack keeps the bucket, and the one after the pour drops it.
        Play.Place(scene.player, 0, -1.5f);
        Play.Place(scene.player, 0, 0);
        Play.Place(scene.player, 0, -1.5f);
        Play.Tap("Attack", 1);
        Assert.Equal(scene.player.transform, scene.bucket.transform.parent);
        Play.Seconds(1.1f);
        Play.Tap("Attack", 1);
        Assert.Null(scene.bucket.transform.parent);
    }

    [Fact]
    public void RightClickThrowsTheToolAndTheWoodBundle()
    {
        Scene scene = Play.Start();
        Play.Take(scene, scene.broom);
        Vector3 from = scene.broom.transform.position;
        // A right click at (2, 1) throws the broom. Ten frames later it is more than a unit
        // further along x.
        Play.Click(1, 2, 1);
        Assert.Null(scene.player.selectedObject);
        Play.Seconds(0.2f);
        Assert.True(scene.broom.transform.position.x > from.x + 1);
        // The broom cannot be taken straight back where it landed. After stepping off to (0, -1)
        // and waiting 0.3 seconds, it can be picked up again.
        Play.Take(scene, scene.broom);
        Assert.Null(scene.player.selectedObject);
        Play.Place(scene.player, 0, -1);
        Play.Seconds(0.3f);
        Play.Take(scene, scene.broom);
        Assert.Equal(scene.broom.gameObject, scene.player.selectedObject);
        Assert.Equal(scene.player.transform.position - new Vector3(0, 0.42f, 0), scene.broom.transform.position);

        scene = Play.Start();
        Play.Take(scene, scene.woodPile.transform);
        // Each right click spawns a WoodPiece. The bundle stays shown after two throws and is
        // hidden, with hands emptied, after the third.
        Play.Click(1, -4, 0);
        Play.Click(1, -4, 0);
        Assert.Equal(2, Play.All<WoodPiece>().Count);
        Assert.True(scene.shameWood.activeSelf);
        Play.Click(1, -4, 0);
        Assert.False(scene.shameWood.activeSelf);
        Assert.Null(scene.player.selectedObject);
        // All thrown pieces are gone within 1.1 seconds.
        Play.Seconds(1.1f);
        Assert.Empty(Play.All<WoodPiece>());
    }

    [Fact]
    public void AWoodPieceHealsAWoodBlockAndPassesAStoneOne()
    {
        Scene scene = Play.Start();
        // Block 10 is wood and block 3 is stone. Both start at half health so a heal shows in
        // their colour.
        WallHealth wood = scene.blocks[10], stone = scene.blocks[3];
        wood.LoseHealth(50);
        stone.LoseHealth(50);
        Color damaged = stone.healthImage.color;
        Play.Take(scene, scene.woodPile.transform);
        Play.Place(scene.player, 3.5f, 2);
        Play.Click(1, 3.5f, 3.5f);
        // Until stops at the first frame where no piece remains, within 25 frames. It returns true
        // only if the piece really vanished.
        Assert.True(Play.Until(() => Play.All<WoodPiece>().Count == 0, 0.5f));
        Assert.Equal(wood.fullHealth, wood.healthImage.color);
        Assert.Equal(wood.woodSprites[0], wood.rend.sprite);
        Play.Place(scene.player, -3.5f, 2);
        Play.Click(1, -3.5f, 3.5f);
        // Thrown at stone, the piece is still there after 0.5 seconds and the stone's damaged
        // colour is unchanged.
        Play.Seconds(0.5f);
        Assert.Single(Play.All<WoodPiece>());
        Assert.Equal(damaged, stone.healthImage.color);
    }

    [Fact]
    public void DeathStopsThePlayerAndRespawnsItAtTheSpawnPoint()
    {
        Scene scene = Play.Start();
        Play.Place(scene.player, 3, 0);
        // The zoom of 8 lets the test check that respawn sets it back to 5.
        Camera.main.orthographicSize = 8;
        scene.player.Die();
        Input.SetAxis("Horizontal", -1);
        Play.Seconds(1);
        Assert.True(Playing(scene, "Death"));
        // Precision 1 means x must round to 3.0, so a second of held left input did not move the
        // dead player.
        Assert.Equal(3, scene.player.transform.position.x, 1);
        Input.SetAxis("Horizontal", 0);
        Play.Seconds(1.1f);
        Assert.Equal(scene.player.spawnPoint.position, scene.player.transform.position);
        Assert.Equal(5, Camera.main.orthographicSize);
    }
}
