/*
 * Checks hits between hand-made trigger boxes placed on the player, each a kinematic trigger with
 * an optional Hitbox naming its character. A box tagged Fireball1 must turn the player red, move
 * the camera and be gone 0.02 seconds later. A demon hurtbox must pause the animator during the
 * player's attack. A box tagged PlayerHurtbox must leave the player untouched.
 */
using UnityEngine;
using Xunit;

public class HitTests
{
    // A trigger box with a Hitbox whose character is the given object.
    static GameObject Box(string tag, Vector3 at, GameObject character)
    {
        GameObject box = new GameObject(tag);
        box.tag = tag;
        box.transform.position = at;
        // The body keeps the pair in the physics contacts, which skip any pair where neither box
        // has a body.
        box.AddComponent<Rigidbody2D>().isKinematic = true;
        box.AddComponent<BoxCollider2D>().isTrigger = true;
        if (character != null)
        {
            box.AddComponent<Hitbox>().character = character;
        }
        return box;
    }

    [Fact]
    public void FireballsHurtThePlayerAndThePlayersHitboxPausesOnADemon()
    {
        Scene scene = Play.Start();
        GameObject fireball = new GameObject("Fireball");
        fireball.tag = "Fireball1";
        Box("Fireball1", scene.player.transform.position, fireball).transform.parent = fireball.transform;
        Play.Seconds(0.02f);
        Assert.Equal(Color.red, scene.player.GetComponent<SpriteRenderer>().color);
        Assert.NotEqual(new Vector3(0, 0, -10), scene.mainCamera.transform.position);
        Play.Seconds(0.02f);
        // No Hitbox still names the fireball, so the box went away after its hit.
        Assert.Empty(Play.All<Hitbox>().FindAll(hitbox => hitbox.character == fireball));

        Play.Take(scene, scene.broom);
        Play.Tap("Attack", 1);
        Box("DemonHurtbox", scene.player.transform.position, null);
        Play.Seconds(0.02f);
        // The hit slows the player's animator to 0.1, and it returns to 1 after pauseTime.
        Assert.Equal(0.1f, scene.player.playerAnim.speed);
        Play.Seconds(scene.player.pauseTime + 0.02f);
        Assert.Equal(1, scene.player.playerAnim.speed);
    }

    [Fact]
    public void BoxesOfOneTagIgnoreEachOther()
    {
        Scene scene = Play.Start();
        GameObject fireball = new GameObject("Fireball");
        fireball.tag = "Fireball1";
        GameObject box = Box("PlayerHurtbox", scene.player.transform.position, fireball);
        Play.Seconds(0.04f);
        Assert.Equal(Color.white, scene.player.GetComponent<SpriteRenderer>().color);
        Assert.True(box != null);
    }
}
