/*
 * A short-lived piece, destroyed one second after Start or when it heals the first wooden wall
 * block it touches.
 */
using UnityEngine;

public class WoodPiece : MonoBehaviour
{
    private float spawnTime;
    private float lifeTime;
    // Start is called before the first frame update
    void Start()
    {
        spawnTime = Time.time;
        lifeTime = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.time > spawnTime + lifeTime)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.transform.tag == "Wall")
        {
            print("Aye");
            if(collision.GetComponent<WallHealth>())
            {
                WallHealth wallHealth = collision.GetComponent<WallHealth>();
                // Walls with WallHealth must also have StoneOrWood; a stone wall leaves the piece
                // alive. GainHealth(100) refills health but does not revive a broken block.
                if(collision.GetComponent<StoneOrWood>().wood)
                {
                    wallHealth.GainHealth(100f);
                    Destroy(this.gameObject);
                }
                
            }
            
        }
    }
}
