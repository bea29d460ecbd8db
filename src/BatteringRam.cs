/*
 * Drives an attacker that walks along direction until a raycast finds a wall, then charges it.
 * Each frame, Update runs wall detection, then the state step, then the speed cap, all sharing the
 * integer state. State 0 walks, state 1 backs off for kickbackTime and then drives forward, and
 * state 2 waits pauseTime after a Wall-tagged contact before walking again. On a hit during a
 * charge, the collision handler nudges a block that has WallHealth and records this ram on it.
 */
using UnityEngine;

public class BatteringRam : MonoBehaviour
{
    public float kickbackStrength;
    public float attackStrength;
    public float kickbackTime;
    /// <summary>
    /// Time.time when the current charge began; the backward and forward pushes are timed from it.
    /// </summary>
    float timeAttacked;

    public Vector2 direction;
    public float detectDistance;
    public LayerMask detectLayer;
    public int state;//0 - Moving, 1 - attacking
    int attackState;
    bool wallDetected;
    Rigidbody2D rBody;
    public float accel;
    public float maxSpeedWalk;
    public float maxSpeedAttack;
    /// <summary>
    /// Set on the first frame of state 1 and cleared by any Wall contact, so each charge begins
    /// once and only a charge in progress counts as a hit.
    /// </summary>
    bool attacking;
    public float pauseTime;
    float timePaused;

    public AudioSource bash1;

    

    // Start is called before the first frame update
    void Start()
    {
        rBody = GetComponent<Rigidbody2D>();
        state = 0;
        attackState = 0;
        attacking = false;
    }

    // Update is called once per frame
    void Update()
    {
        DetectWAll();
        HandleStates();
        LimitSpeed();
    }

    void DetectWAll()
    {
        // In state 2 the raycast is skipped and wallDetected keeps its last value until the first
        // frame back in state 0.
        if (state != 2)
        {
            if (Physics2D.Raycast(transform.position, direction, detectDistance, detectLayer))
            {
                wallDetected = true;
            }
            else
            {
                wallDetected = false;
            }
        }
    }

    void Walk()
    {
        rBody.AddForce(direction.normalized * accel, ForceMode2D.Force);
    }

    void HandleStates()
    {
        if (state == 0)//Walking
        {
            if (wallDetected == true)
            {
                state = 1;//Attack
            }
            if (wallDetected == false)
            {
                state = 0;//Walk
            }
        }

        if (state == 0)//Walking
        {
            Walk();//Walk
        }

        if (state == 1)//Attacking
        {
            if (attacking == false)
            {
                attacking = true;
                timeAttacked = Time.time;
                // Each charge starts from rest, e.g. with kickbackTime 0.5 begun at t = 10, the
                // ram is pushed backward until 10.5 and forward after it; the first frame pushes
                // neither way.
                rBody.velocity = Vector2.zero;
            }

            if (attacking == true && Time.time > timeAttacked)
            {
                if (Time.time < timeAttacked + kickbackTime)
                {
                    rBody.AddForce(-direction.normalized * kickbackStrength, ForceMode2D.Force);
                }

                if (Time.time > timeAttacked + kickbackTime)
                {
                    rBody.AddForce(direction.normalized * attackStrength, ForceMode2D.Force);
                }
            }
        }

        if (state == 2)//Pause Attack
        {
            if (Time.time > timePaused + pauseTime)
            {
                state = 0;
            }

        }
    }

    /// <summary>
    /// Only states 0 and 1 are capped, so during the state 2 pause the velocity is left as the
    /// collision produced it.
    /// </summary>
    void LimitSpeed()
    {
        if (state == 0)//Walking
        {
            if (rBody.velocity.magnitude > maxSpeedWalk)
            {
                rBody.velocity = rBody.velocity.normalized * maxSpeedWalk;
            }
            
        }
        if (state == 1)//Attacking
        {
            if (rBody.velocity.magnitude > maxSpeedAttack)
            {
                rBody.velocity = rBody.velocity.normalized * maxSpeedAttack;
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "Wall")
        {
            state = 2;
            timePaused = Time.time;
            if (attacking)
            {
                if (collision.gameObject.GetComponent<WallHealth>())
                {
                    WallHealth b = collision.gameObject.GetComponent<WallHealth>();
                    // Shoves the block 0.1 units along the line from the ram to the block.
                    collision.rigidbody.MovePosition(collision.transform.position + (collision.transform.position - transform.position).normalized * 0.1f);
                    b.savedBatteringRam = gameObject;
                    bash1.Play();
                }

            }
            attacking = false;
        }
    }
}
