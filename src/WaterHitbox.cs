using UnityEngine;

/// <summary>
/// Water spray: every wall block it touches shakes and has its fire put out.
/// </summary>
public class WaterHitbox : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The tag is checked first and WallHealth is looked up afterwards, so walls without it are
        // skipped.
        if(collision.transform.tag == "Wall")
        {
            if(collision.GetComponent<WallHealth>())
            {
                WallHealth h = collision.GetComponent<WallHealth>();
                h.Shake();
                h.QuenchFire();
            }
           
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
    }
}
