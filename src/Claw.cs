/*
 * Fires a claw along launchDir with an impulse at Start and again on each R press. When it strikes
 * a Wall-tagged block with WallHealth, it welds itself to the block with a FixedJoint2D, makes the
 * block dynamic and marks it grabbed. It then drags itself back against launchDir on each physics
 * step, hauling the block with it, until StopPulling releases the joint.
 */
using UnityEngine;

public class Claw : MonoBehaviour
{
    Rigidbody2D rBody;
    public Vector2 launchDir;
    public float launchSpeed;
    bool stuck;
    public float pullSpeed;
    

    // Start is called before the first frame update
    void Start()
    {
        rBody = GetComponent<Rigidbody2D>();
        stuck = false;
        Launch();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            Launch();
        }
    }

    private void FixedUpdate()
    {
        if (stuck)
        {

            // Moves pullSpeed units per fixed step, e.g. 0.05 at a 0.02 s step gives 2.5 units per
            // second.
            rBody.MovePosition(rBody.position - launchDir.normalized * pullSpeed * 1f);
        }
    }

    void Launch()
    {
        
        rBody.AddForce(launchDir.normalized * launchSpeed, ForceMode2D.Impulse);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only a free claw grabs, and only a block with WallHealth.
        if (collision.transform.tag == "Wall" && !stuck && collision.gameObject.GetComponent<WallHealth>())
        {
            stuck = true;

            FixedJoint2D fixedJoint2D = gameObject.AddComponent(typeof(FixedJoint2D)) as FixedJoint2D;
            fixedJoint2D.connectedBody = collision.rigidbody;

            collision.rigidbody.isKinematic = false;

            collision.gameObject.GetComponent<WallHealth>().grabbed = true;
            if (collision.gameObject.GetComponent<WallHealth>().savedClaw == null)
            {
                // The first claw to take hold stays recorded; a later claw on the same block does
                // not replace it.
                collision.gameObject.GetComponent<WallHealth>().savedClaw = gameObject;
            }
        }
    }

    public void StopPulling()
    {
        stuck = false;
        // Only valid after a grab, because the joint is added in the collision handler.
        GetComponent<FixedJoint2D>().enabled = false;
    }
}
