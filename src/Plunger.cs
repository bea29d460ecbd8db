/*
 * Starts a pull on a wall block when this trigger overlaps it during one of the player's four stab
 * animations. Start finds the player's PlayerMovement by tag. On a Wall-tagged collider whose
 * WallHealth is already grabbed, the player's base animator layer is checked, and BeginPull
 * receives the wall transform. The grabbing flag then blocks any further pull from this plunger.
 */
using UnityEngine;

public class Plunger : MonoBehaviour
{
    private PlayerMovement playerScript;
    /// <summary>
    /// Set when a pull starts; nothing in this class clears it.
    /// </summary>
    public bool grabbing;
    public GameObject CollisionBox;
    // Start is called before the first frame update
    void Start()
    {
        grabbing = false;
        // Requires a Player-tagged object with PlayerMovement when this starts.
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Wall-tagged colliders must carry WallHealth, because its grabbed flag is read without a
        // null check.
        if(collision.transform.tag == "Wall" && !grabbing && collision.gameObject.GetComponent<WallHealth>().grabbed)
        {
            // The animator is in one state at a time, so at most one of the four branches runs,
            // and each starts the same pull.
            if(playerScript.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabLeft"))
            {
                playerScript.BeginPull(collision.transform);
                grabbing = true;
            }
            if (playerScript.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabRight"))
            {
                playerScript.BeginPull(collision.transform);
                grabbing = true;
            }
            if (playerScript.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabUp"))
            {
                playerScript.BeginPull(collision.transform);
                grabbing = true;
            }
            if (playerScript.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabDown"))
            {
                playerScript.BeginPull(collision.transform);
                grabbing = true;
                print("Aye");
            }
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // Repeats the enter check on every physics step, so a pull also starts when the stab
        // begins, or the wall becomes grabbed, while the two already overlap.
        if (collision.transform.tag == "Wall" && !grabbing && collision.gameObject.GetComponent<WallHealth>().grabbed)
        {
            if (playerScript.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabLeft"))
            {
                playerScript.BeginPull(collision.transform);
                grabbing = true;
            }
            if (playerScript.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabRight"))
            {
                playerScript.BeginPull(collision.transform);
                grabbing = true;
            }
            if (playerScript.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabUp"))
            {
                playerScript.BeginPull(collision.transform);
                grabbing = true;
            }
            if (playerScript.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabDown"))
            {
                playerScript.BeginPull(collision.transform);
                grabbing = true;
                print("Aye");
            }
        }
    }
}
