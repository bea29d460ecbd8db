/*
 * Watches its trigger for Wall-tagged objects carrying WallHealth and caches the player's
 * PlayerMovement at Start.
 */
using UnityEngine;

public class Bucket : MonoBehaviour
{
    PlayerMovement playerScript;
    public bool grabbing = false;

    public GameObject CollisionBox;
    public GameObject waterHitbox;

    // Start is called before the first frame update
    void Start()
    {
        grabbing = false;
        // An object tagged Player must exist when Start runs; otherwise the lookup returns null
        // and GetComponent throws.
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.tag == "Wall")
        {
            if (collision.GetComponent<WallHealth>())
            {
                collision.GetComponent<WallHealth>();
            }
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.transform.tag == "Wall")
        {
            
        }
    }
}
