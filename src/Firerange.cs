/*
 * Fire zone that bobs slowly. While onFire is set, it calls AddToFireTimer on Wall-tagged
 * WallHealth blocks when they enter its trigger and on each physics step they stay inside.
 */
using UnityEngine;

public class Firerange : MonoBehaviour
{
    public bool onFire;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        //Float
        transform.position = new Vector3(transform.position.x, transform.position.y + 0.0001f * Mathf.Sin(Time.time), transform.position.z);

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.tag == "Wall")
        {
            if (collision.GetComponent<WallHealth>())
            {
                WallHealth a = collision.GetComponent<WallHealth>();
                if (onFire)
                {
                    a.AddToFireTimer();
                }
            }
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.transform.tag == "Wall")
        {
            WallHealth a = collision.GetComponent<WallHealth>();
            // Testing a covers Wall-tagged colliders without WallHealth, which the enter handler
            // screens out by checking the component first.
            if (onFire && a)
            {
                a.AddToFireTimer();
            }
        }
    }
}
