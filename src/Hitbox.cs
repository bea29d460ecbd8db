/*
 * Attack trigger belonging to character; at Start, AssignShit turns the character's tag into
 * charInt. Colliders sharing this object's tag are ignored. A player hitbox touching DemonHurtbox
 * pauses the player's attack at the contact point. A fireball hitbox touching PlayerHurtbox
 * flashes the player red and destroys itself. Both cases shake the main camera, which must carry
 * ShakeableTransform.
 */
using UnityEngine;

public class Hitbox : MonoBehaviour
{
    public GameObject character;
    public PlayerMovement playerMovement;

    float demonPoundStr = 10;
    float fireball1Str = 5;
    float fireball3Str = 4;

    /// <summary>
    /// Stays 0 when the character's tag matches none of the four, so such a hitbox takes the player
    /// branch.
    /// </summary>
    int charInt;//Player = 0, Demon = 1, Fireball1 = 2, Fireball3 = 3

    // Start is called before the first frame update
    void Start()
    {
        AssignShit();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag != transform.tag)
        {
            if (col.tag == "DemonHurtbox" && charInt == 0)
            {
                playerMovement.PauseAttack(col.ClosestPoint(transform.position));
                Camera.main.GetComponent<ShakeableTransform>().InduceStress(1f);
            }
            if (col.tag == "PlayerHurtbox")
            {
                if (charInt == 2)
                {
                    // The PlayerHurtbox collider needs a Hurtbox whose playerMovement is set,
                    // which Hurtbox does itself for a Player-tagged character.
                    col.GetComponent<Hurtbox>().playerMovement.FlashRed();
                    Camera.main.GetComponent<ShakeableTransform>().InduceStress(1f);
                    Destroy(gameObject);
                }
                if (charInt == 3)
                {
                    col.GetComponent<Hurtbox>().playerMovement.FlashRed();
                    Camera.main.GetComponent<ShakeableTransform>().InduceStress(1f);
                    Destroy(gameObject);
                }
            }
        }
    }

    public void AssignShit()
    {
        if (character.tag == "Player")
        {
            charInt = 0;
            playerMovement = character.GetComponent<PlayerMovement>();
        }
        if (character.tag == "Demon")
        {
            charInt = 1;
        }
        if (character.tag == "Fireball1")
        {
            charInt = 2;
        }
        if (character.tag == "Fireball3")
        {
            charInt = 3;
        }
    }
}
