using UnityEngine;

/// <summary>
/// Receiving box. AssignShit fills playerMovement only when the character is tagged Player. Hitbox
/// reads that field on a fireball hit.
/// </summary>
public class Hurtbox : MonoBehaviour
{
    public GameObject character;
    public PlayerMovement playerMovement;

    int charInt;//Player = 0, Demon = 1

    // Start is called before the first frame update
    void Start()
    {
        AssignShit();
    }

    // Update is called once per frame
    void Update()
    {
        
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
    }
}
