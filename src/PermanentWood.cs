using UnityEngine;

/// <summary>
/// Looks up the player's movement script at start and needs an object tagged Player present.
/// </summary>
public class PermanentWood : MonoBehaviour
{
    PlayerMovement playerScript;
    public bool grabbing = false;

    public GameObject CollisionBox;

    // Start is called before the first frame update
    void Start()
    {
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.transform.tag == "Wall")
        {

        }
    }
}
