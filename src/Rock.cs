/*
 * A projectile pushed by an impulse as soon as it starts and removed two seconds after it strikes
 * a wall block. On hitting a Wall that has WallHealth, it deals damage, pins itself in place,
 * starts the wall's arrow cooldown, and can freeze or ignite the block.
 */
using UnityEngine;

public class Rock : MonoBehaviour
{
    public AudioSource arrow;
    public float speed;
    private Rigidbody2D rBody;
    private float timeHitWall;
    private float deathDelay;
    private bool hitWall;
    public bool ice;
    public bool fire;
    public Vector2 direction1;

    // Start is called before the first frame update
    void Start()
    {
        deathDelay = 2f;
        rBody = GetComponent<Rigidbody2D>();
        // The impulse is direction1 normalized times speed, so only the direction of direction1
        // matters; a zero direction1 gives no force.
        Launch();

    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.H))
        {
            // H adds a further impulse on top of the current velocity.
            Launch(direction1);
        }

        // Removal waits deathDelay (2) seconds after the hit.
        if(hitWall && Time.time > timeHitWall + deathDelay)
        {
            Destroy(gameObject);
        }
    }

    
    public void Launch(Vector2 direction)
    {
        rBody.AddForce(direction.normalized * speed, ForceMode2D.Impulse);
    }

    
    public void Launch()
    {
        rBody.AddForce(direction1.normalized * speed, ForceMode2D.Impulse);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.transform.tag == "Wall" && collision.gameObject.GetComponent<WallHealth>())
        {
            // Deals 20 points before the wall's modifier, which makes 60 if the wall is already
            // frozen. Freeze is called after the damage, so an ice rock raises the next hit, not
            // this one.
            collision.gameObject.GetComponent<WallHealth>().LoseHealth(20f);
            hitWall = true;
            timeHitWall = Time.time;
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition;
            collision.gameObject.GetComponent<WallHealth>().ArrowHit();
            arrow.Play();
            if (ice)
            {
                collision.gameObject.GetComponent<WallHealth>().Freeze();
            }
            if (fire)
            {
                collision.gameObject.GetComponent<WallHealth>().Ignite();
            }
        }
    }
}
