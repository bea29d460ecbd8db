/*
 * Lights on entering a Firepit trigger and goes out fireTime (10) seconds after the last lighting.
 * Each change of onFire is copied into firerange, and the particle system is started or stopped
 * with it.
 */
using UnityEngine;

public class Torch : MonoBehaviour
{
    public bool onFire;
    public ParticleSystem fire;
    private PlayerMovement playerScript;
    public bool grabbing;
    public GameObject CollisionBox;
    private float timeSetOnFire;
    private float fireTime;
    public Firerange firerange;
    // Start is called before the first frame update
    void Start()
    {
        onFire = false;
        firerange.onFire = onFire;
        grabbing = false;
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
        fire.Stop();
        fireTime = 10f;
    }

    // Update is called once per frame
    void Update()
    {
        // Re-entering a firepit resets timeSetOnFire, so the torch burns for 10 seconds from the
        // latest contact.
        if(onFire && Time.time > timeSetOnFire + fireTime)
        {
            onFire = false;
            firerange.onFire = onFire;
            fire.Stop();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.tag == "Firepit")
        {
            onFire = true;
            fire.Play();
            timeSetOnFire = Time.time;
            firerange.onFire = onFire;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
    }
}
