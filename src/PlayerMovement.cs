/*
 * Controls a top-down player in Unity: Update reads keyboard and mouse input and picks walk, idle,
 * stab, pull and death animations from the last facing direction, while FixedUpdate pushes a
 * Rigidbody2D toward the input. The player holds at most one item in selectedObject. A tool is
 * grabbed on trigger contact, swings from a hinge while held, is parented to the player during a
 * stab and is flung toward the mouse on right click. While a stab plays, MovePlunger reads the
 * animator's normalized time to step the held tool through per-direction position tables.
 * BeginPull, PullBlockBack and ReleaseGrabbedBlock pin the player to a block while the plunger
 * pulls it.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// Expects a SpriteRenderer, Rigidbody2D and Animator on the same GameObject, because AssignGlobals
/// fetches each with GetComponent. Uses Camera.main both for mouse aiming and for resetting the
/// view on respawn.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    /// <summary>
    /// waterLeft counts bucket stabs still allowed: a WaterTub sets it to 1, HandleAttacking
    /// refuses a bucket stab at 0, and the first eighth of each bucket stab decrements it. woodLeft
    /// counts wood throws left; a WoodPile sets it to 3 and each wood throw in YeetItem decrements
    /// it.
    /// </summary>
    private int waterLeft,woodLeft;
    /// <summary>
    /// YeetItem compares selectedObject with shameWood to decide that it is throwing wood, and then
    /// spawns a fresh copy of the Wood prefab instead of releasing the held object.
    /// </summary>
    public GameObject shameWood, Wood;
    /// <summary>
    /// Only its parent is moved. On WoodPile contact that parent is activated, selected and
    /// attached to the player, and when woodLeft reaches zero it is detached and deactivated again.
    /// </summary>
    public Transform permanentWood;
    /// <summary>
    /// Indices 0 to 7 are the bucket sprites shown in each eighth of a bucket stab, and index 8 is
    /// the sprite shown after filling at a WaterTub, so the array needs at least nine entries.
    /// </summary>
    public Sprite[] bucketSprites;

    /// <summary>
    /// Local positions of the plunger for each eighth of the stab clip in each direction.
    /// MovePlunger reads indices 1 to 7, so each array needs at least eight entries. For example, a
    /// StabLeft normalized time of 0.4 falls in the 0.375 to 0.5 window and selects
    /// plungerPositionsLeft[3].
    /// </summary>
    public Vector3[] plungerPositionsLeft,plungerPositionsRight,plungerPositionsUp,plungerPositionsDown;
    /// <summary>
    /// Same layout as the plunger tables, read by MovePlunger when the broom is the selected
    /// object.
    /// </summary>
    public Vector3[] broomPositionsLeft,broomPositionsRight,broomPositionsUp,broomPositionsDown;
    /// <summary>
    /// Same layout again for the bucket; each position is applied together with the bucket sprite
    /// of the same index.
    /// </summary>
    public Vector3[] bucketPositionsLeft,bucketPositionsRight,bucketPositionsUp,bucketPositionsDown;

    /// <summary>
    /// Multiplies the forces in Move so accel and deccel can stay small inspector values. For
    /// example, accel 10 with a 0.02 s physics step gives a push of 10 × 0.02 × 500 = 100 per step.
    /// </summary>
    float speedBalancer = 500f;
    /// <summary>
    /// Seconds after a throw during which the thrown tool cannot be picked up again; Update clears
    /// the matching thrown flag once this has passed.
    /// </summary>
    float throwPickupDelay = 0.5f;

    public Tilemap tileMap;

    /// <summary>
    /// Input values for the current frame. horizontal and vertical come from raw axes, so keyboard
    /// input gives exactly -1, 0 or 1, which the equality tests in Anims and HandleAttacking depend
    /// on.
    /// </summary>
    private float horizontal, vertical, attack, interact;
    /// <summary>
    /// Hidden in the inspector but public, and filled in AssignGlobals. Every hinge added to a tool
    /// connects to this body.
    /// </summary>
    [HideInInspector]
    public Rigidbody2D rBody;
    /// <summary>
    /// accel drives the input force, deccel drives a braking force opposite the velocity, and
    /// maxSpeed is a hard cap on speed applied after both forces in Move.
    /// </summary>
    public float accel;
    public float maxSpeed;
    public float deccel;

 
    /// <summary>
    /// direction holds the last non-zero input, so it keeps the facing while idle. roundedPos is
    /// the player's cell as computed by FindClosestTile.
    /// </summary>
    Vector2 direction,
            roundedPos,
            lastTilePos;

    /// <summary>
    /// Reassigned in AssignGlobals from the same GameObject, replacing any inspector value.
    /// </summary>
    public Animator playerAnim;

    /// <summary>
    /// animSpeedConst converts body speed to animator playback speed in Anims, so walk clips slow
    /// down as the body decelerates.
    /// </summary>
    public float speedWalkMin,
                 animSpeedConst;

    SpriteRenderer[] renderers;

    /// <summary>
    /// True from the start of a stab until attackTime seconds later, and longer after a
    /// PauseAttack. While it is set, Anims leaves the animator alone and MovePlunger keeps the tool
    /// parented to the player.
    /// </summary>
    bool attacking;
    /// <summary>
    /// timeAttacked is the Time.time at which the current stab began, pushed forward by
    /// PauseAttack. attackTime is how long a stab holds the attacking flag.
    /// </summary>
    public float timeAttacked,
                 attackTime;
    /// <summary>
    /// When false, GetInput zeroes movement and attack input but still reads the mouse position, so
    /// throws are still aimed normally.
    /// </summary>
    public bool allowedToMove;

    /// <summary>
    /// Colliders toggled by Hitboxes during the sword animations. The up and down arrays need three
    /// entries and the left and right arrays two.
    /// </summary>
    public GameObject[] SwordUHitboxes,
                        SwordDHitboxes,
                        SwordLHitboxes,
                        SwordRHitboxes,
                        Hurtboxes;

    /// <summary>
    /// timesAttacked counts stabs started in HandleAttacking and is reset to 0 in AssignGlobals.
    /// </summary>
    public int timesAttacked,
               lastHitCount;

    /// <summary>
    /// Set by PauseAttack; Update clears it once pauseTime seconds have passed since timePaused and
    /// restores the animator speed held in attackSpeed.
    /// </summary>
    bool paused;
    /// <summary>
    /// Length of a hit-stop in seconds.
    /// </summary>
    public float pauseTime;
    float timePaused;

    /// <summary>
    /// Animator speed in effect when PauseAttack began, put back by Update when the pause ends.
    /// </summary>
    float attackSpeed;

    /// <summary>
    /// Body velocity captured by PauseAttack at the moment of the pause.
    /// </summary>
    Vector3 savedSpeed;

    /// <summary>
    /// The player's own SpriteRenderer, tinted by FlashRed.
    /// </summary>
    SpriteRenderer playerSprite;

    /// <summary>
    /// Set by Die. While it is set, Move applies no input force and Anims stops choosing
    /// animations. Update respawns the player deathTime seconds after timeDied.
    /// </summary>
    public bool dying;
    public float deathTime;
    float timeDied;

    /// <summary>
    /// Where Update places the player when the death timer runs out.
    /// </summary>
    public Transform spawnPoint;

    /// <summary>
    /// World-space mouse position, refreshed every frame in GetInput and used by YeetItem to aim
    /// throws.
    /// </summary>
    Vector2 mousePos;

    bool mouseReleased;

    public LayerMask blocks;

    /// <summary>
    /// OnTriggerEnter2D selects a trigger's parent but then configures these fields, and later
    /// checks compare selectedObject's transform with them, so each tool's trigger must be a child
    /// of the matching Transform here.
    /// </summary>
    public Transform plunger,broom,torch,bucket;
    /// <summary>
    /// True from BeginPull until ReleaseGrabbedBlock. While it is set, Move zeroes the body's
    /// velocity, attacks can neither start nor end, throwing is blocked and held tools are not
    /// released.
    /// </summary>
    public bool pulling;
    bool plunging;

    /// <summary>
    /// The block being pulled. BeginPull stores it, PullBlockBack reads it every frame and
    /// ReleaseGrabbedBlock clears it.
    /// </summary>
    private Transform attachedBlock;

    /// <summary>
    /// The one item currently held, or null when empty-handed; OnTriggerEnter2D only picks things
    /// up while it is null.
    /// </summary>
    public GameObject selectedObject;

    /// <summary>
    /// Each tool has a thrown flag and the time it was thrown. YeetItem sets both, Update clears
    /// the flag after throwPickupDelay, and OnTriggerEnter2D ignores that tool's trigger while the
    /// flag is set.
    /// </summary>
    float timeThrownPlunger;
    bool plungerThrown;

    bool broomThrown;
    float timeThrownBroom;

    bool torchThrown;
    float timeTorchThrown;

   

    bool bucketThrown;
    float timeThrownBucket;


    // Start is called before the first frame update
    void Start()
    {
        // Caches components and sets the starting flags before the first input read, since
        // GetInput already checks allowedToMove.
        AssignGlobals();
        GetInput();      
    }

    // Update is called once per frame
    void Update()
    {
       
        // Respawn step: once deathTime has passed since Die, the player moves to spawnPoint and
        // the main camera's orthographic size is reset to 5. dying is cleared first, so Anims
        // takes over again on this same frame.
        if (dying && Time.time > timeDied + deathTime)
        {
            dying = false;
            transform.position = spawnPoint.position;
            Camera.main.orthographicSize = 5;
        }
        // Order matters. Input and facing are refreshed before animation and attack logic, and
        // HandleAttacking runs before MovePlunger, so a stab that starts or ends this frame is
        // reflected in the tool's parenting on the same frame.
        GetInput();
        GetDirection();
        // Skipped while dying so the Death clip started by Die is not replaced by an idle or walk
        // state.
        if(!dying)
        Anims();
        FindClosestTile();
        HandleAttacking();
        // Ends a PauseAttack freeze once pauseTime has elapsed, putting back the animator speed
        // saved when the pause began.
        if(paused == true && Time.time > timePaused + pauseTime)
        {
            paused = false;
            playerAnim.speed = attackSpeed;
            
        }

        if (Input.GetKeyDown(KeyCode.Space))
        Interact();

        // Runs every frame, not only during stabs. Besides stepping the held tool through a stab,
        // it hangs a tool back on its hinge once the attack has ended.
        MovePlunger();

        PullBlockBack();
        // Right click throws the held item, but not mid-stab or mid-pull, while a tool is parented
        // to the player or pinned to a block.
        if (selectedObject != null && !attacking && !pulling && Input.GetMouseButtonDown(1))
        {
            YeetItem();
        }
        // Throw cooldowns: each flag drops after throwPickupDelay seconds, letting
        // OnTriggerEnter2D pick that tool up on its next trigger contact. For example, a plunger
        // thrown at t = 10.0 can be grabbed again from about t = 10.5.
        if(plungerThrown && Time.time > timeThrownPlunger + throwPickupDelay)
        {
            plungerThrown = false;
        }

        if (broomThrown && Time.time > timeThrownBroom + throwPickupDelay)
        {
            broomThrown = false;
        }

        if (torchThrown && Time.time > timeTorchThrown + throwPickupDelay)
        {
            torchThrown = false;
        }

        if (bucketThrown && Time.time > timeThrownBucket + throwPickupDelay)
        {
            bucketThrown = false;
        }
    }
    /// <summary>
    /// Movement runs in the physics step. Inside FixedUpdate, Time.deltaTime equals the fixed
    /// timestep, so the forces in Move do not depend on frame rate.
    /// </summary>
    void FixedUpdate()
    {
        Move();
    }

    /// <summary>
    /// Reads the movement axes and the Attack axis only when movement is allowed. Attack uses
    /// GetAxis, which the input settings may smooth, but HandleAttacking only needs it to be above
    /// zero.
    /// </summary>
    void GetInput()
    {
        
        if (allowedToMove)
        {           
           horizontal = Input.GetAxisRaw("Horizontal");
           vertical = Input.GetAxisRaw("Vertical");
           attack = Input.GetAxis("Attack");
        }
        else
        {
            horizontal = 0;
            vertical = 0;
            attack = 0;
        }

        mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        interact = Input.GetAxis("Interact");
            
        }

    /// <summary>
    /// Sets up cached components and starting state. Freezing rotation stops collisions and the
    /// hinge forces of carried tools from spinning the player body.
    /// </summary>
    void AssignGlobals()
    {
        mouseReleased = true;
        dying = false;
        playerSprite = GetComponent<SpriteRenderer>();
        rBody = GetComponent<Rigidbody2D>();
        rBody.freezeRotation = true;
        playerAnim = GetComponent<Animator>();
        attacking = false;
        allowedToMove = true;

        timesAttacked = 0;
    }

    /// <summary>
    /// Adds the input force and a braking force proportional to velocity, then clamps speed. With
    /// deccel 5, velocity (4, 0) and a 0.02 s step, the braking force is -(4, 0) × 5 × 0.02 × 500 =
    /// (-200, 0). While pulling, none of this runs and the velocity is zeroed instead, so only
    /// PullBlockBack's snapping moves the player.
    /// </summary>
    void Move()
    {
        if (!pulling)
        {
            
            if (dying == false)
            {
                Vector2 movement = new Vector2(horizontal, vertical);
                // Normalizing keeps diagonal input such as (1, 1) from pushing harder than a
                // single axis. A zero input normalizes to zero and gives no force.
                Vector2 directionV = movement.normalized;
               
                rBody.AddForce(directionV * accel * Time.deltaTime * speedBalancer);
              
            }




            // Braking still runs while dying, so a dying player slides to a stop instead of
            // keeping its speed.
            rBody.AddForce(-rBody.velocity * deccel * Time.deltaTime * speedBalancer);

            // AddForce takes effect in the coming physics step, so this cap tests the velocity
            // left by the previous step, not the one these forces will produce.
            if (rBody.velocity.magnitude > maxSpeed)
            {
                rBody.velocity = rBody.velocity.normalized * maxSpeed;
            }
        }
        if (pulling)
        {
            rBody.velocity = Vector3.zero;
        }
    }
   
    /// <summary>
    /// Only non-zero input updates direction, so after the keys are released the player keeps
    /// facing the way it last moved. Before any input, direction is (0, 0): no idle branch in Anims
    /// matches it, and HandleAttacking keeps its default StabUp pose.
    /// </summary>
    void GetDirection()
    {
        if (horizontal != 0 || vertical != 0)
        {
            direction = new Vector2(horizontal, vertical);
        }
    }
    /// <summary>
    /// Offsetting by half a unit before rounding maps a position to the integer corner of its cell.
    /// x = 3.7 gives RoundToInt(3.2) = 3, x = 3.2 gives RoundToInt(2.7) = 3, and x = 2.9 gives 2.
    /// At exact integers the .5 case rounds to even, so x = 3.0 gives 2 while x = 4.0 gives 4.
    /// </summary>
    void FindClosestTile()
    {
        
        roundedPos = new Vector2(Mathf.RoundToInt(transform.position.x-.5f), Mathf.RoundToInt(transform.position.y-.5f));
        
    }
    /// <summary>
    /// Draws a red scene-view line from the player to the cell one step in the facing direction,
    /// offset by half a unit. With roundedPos (3, 2) and direction (1, 0), the line ends at (3.5,
    /// 1.5).
    /// </summary>
    void DrawLines()
    {
        Debug.DrawLine(transform.position, roundedPos + direction + new Vector2(-.5f, -.5f), Color.red);
    }
    

    /// <summary>
    /// Chooses idle or walk clips only when neither a stab nor a pull is in progress, so those
    /// clips play out undisturbed. Playback speed follows body speed: with animSpeedConst 0.25, a
    /// body moving at 4 units per second plays at speed 1, and a stopped body freezes the idle clip
    /// on its current frame.
    /// </summary>
    void Anims()
    {
        if (!attacking && !pulling)
        {
            
            playerAnim.speed = rBody.velocity.magnitude * animSpeedConst;
            if (horizontal == 0 && vertical == 0) //not moving
            {
                
                // The idle branches test vertical first and ignore x, so a diagonal facing such as
                // (1, 1) shows IdleUp and (1, -1) shows IdleDown.
                if (direction.y == 1) //up
                {
                    playerAnim.Play("IdleUp");
                }
                if (direction.y == -1)
                {
                    playerAnim.Play("IdleDown");
                }
                if (direction.x == 1 && direction.y == 0)
                {
                    playerAnim.Play("IdleRight");
                }
                if (direction.x == -1 && direction.y == 0)
                {
                    playerAnim.Play("IdleLeft");
                }
            }
            if (horizontal != 0 || vertical != 0) //moving
            {
               
                
               
                    // The walk branches test horizontal last and ignore y, so diagonal movement
                    // such as (1, 1) plays WalkR and (-1, -1) plays WalkL.
                    if (direction.y == 1 && direction.x == 0)
                    {
                        playerAnim.Play("WalkU");
                    }
                    if (direction.y == -1 && direction.x == 0)
                    {
                        playerAnim.Play("WalkD");
                    }
                    if (direction.x == 1)
                    {
                        playerAnim.Play("WalkR");
                    }
                    if (direction.x == -1)
                    {
                        playerAnim.Play("WalkL");
                    }
                
            }
           
           

        }

    }

    /// <summary>
    /// Starts a stab with the held item, except with the torch or with a bucket that has no water
    /// left. The tool is parented to the player, its hinge and motion are switched off, and its
    /// collider becomes an enabled trigger. The block below first sets up StabUp with a default
    /// pose, then a direction branch replaces the clip, rotation and local position. The attack
    /// flag clears attackTime seconds later, never during a pull.
    /// </summary>
    public void HandleAttacking()
    {
        if(selectedObject != null && selectedObject != torch.gameObject)
        {
            if (attack > 0 && !attacking && pulling == false)
            {
                if ((selectedObject == bucket.gameObject && waterLeft > 0) || selectedObject != bucket.gameObject)
                {
                    // Animator speed is forced to 1 because Anims scales it by body speed, which
                    // would otherwise play the stab slowly, or not at all when standing still.
                    playerAnim.speed = 1;
                   
                    timesAttacked++;
                    attacking = true;
                    timeAttacked = Time.time;
                    playerAnim.Play("StabUp");
                    // Default pose, kept only when direction matches none of the four branches
                    // below, which for keyboard input means the player has never moved and
                    // direction is (0, 0).
                    selectedObject.transform.rotation = Quaternion.Euler(0, 0, 180);
                    selectedObject.transform.parent = transform;
                    selectedObject.transform.localPosition = new Vector3(-.25f, -.294f, 0);
                    selectedObject.gameObject.GetComponent<HingeJoint2D>().enabled = false;
                    selectedObject.gameObject.GetComponent<Rigidbody2D>().angularVelocity = 0;
                    selectedObject.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    selectedObject.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
                    selectedObject.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                    // As a trigger, the tool passes through colliders and reports overlaps instead
                    // of pushing against them. The release block in MovePlunger turns isTrigger
                    // off again.
                    selectedObject.gameObject.GetComponent<BoxCollider2D>().isTrigger = true;

                    //up
                    if (direction.y == 1 && direction.x == 0)
                    {
                        playerAnim.Play("StabUp");
                        selectedObject.transform.rotation = Quaternion.Euler(0, 0, 180);
                        selectedObject.transform.parent = transform;
                        selectedObject.transform.localPosition = new Vector3(.27f, .39f, 0);
                        selectedObject.gameObject.GetComponent<HingeJoint2D>().enabled = false;
                        selectedObject.gameObject.GetComponent<Rigidbody2D>().angularVelocity = 0;
                        selectedObject.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                        selectedObject.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
                        selectedObject.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                    }
                    if (direction.y == -1 && direction.x == 0)
                    {
                        playerAnim.Play("StabDown");
                        selectedObject.transform.rotation = Quaternion.Euler(0, 0, 0);
                        selectedObject.transform.parent = transform;
                        selectedObject.transform.localPosition = new Vector3(-.27f, -.39f, 0);
                        selectedObject.gameObject.GetComponent<HingeJoint2D>().enabled = false;
                        selectedObject.gameObject.GetComponent<Rigidbody2D>().angularVelocity = 0;
                        selectedObject.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                        selectedObject.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
                        selectedObject.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                    }
                    if (direction.x == 1)
                    {
                        playerAnim.Play("StabRight");
                        selectedObject.transform.rotation = Quaternion.Euler(0, 0, 90);
                        selectedObject.transform.parent = transform;
                        selectedObject.transform.localPosition = new Vector3(.25f, -.294f, 0);
                        selectedObject.gameObject.GetComponent<HingeJoint2D>().enabled = false;
                        selectedObject.gameObject.GetComponent<Rigidbody2D>().angularVelocity = 0;
                        selectedObject.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                        selectedObject.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
                        selectedObject.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                    }
                    if (direction.x == -1)
                    {
                        playerAnim.Play("StabLeft");
                        selectedObject.transform.rotation = Quaternion.Euler(0, 0, -90);
                        selectedObject.transform.parent = transform;
                        selectedObject.transform.localPosition = new Vector3(-.25f, -.294f, 0);
                        selectedObject.gameObject.GetComponent<HingeJoint2D>().enabled = false;
                        selectedObject.gameObject.GetComponent<Rigidbody2D>().angularVelocity = 0;
                        selectedObject.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                        selectedObject.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
                        selectedObject.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                    }
                }
                


            }
        }
        

        // End of the attack window. PauseAttack moves timeAttacked forward, lengthening this
        // window by pauseTime for each pause. With attackTime 0.4 and one 0.1 s pause, a stab
        // begun at t = 2.0 ends after t = 2.5.
        if (attacking && Time.time > timeAttacked + attackTime && !pulling)
        {
            attacking = false;
        }
    }

    /// <summary>
    /// Handles the held plunger, broom and bucket alike. For each, it maps the current stab's
    /// normalized time to one of eight equal windows and applies that window's pose, then hands any
    /// tool still parented to the player back to a hinge once no attack or pull is active.
    /// Comparisons are strict, so a frame landing exactly on a boundary such as 0.25, or past 1
    /// after a non-looping clip ends, changes nothing.
    /// </summary>
    public void MovePlunger()
    {
        // normalizedTime is the fraction of the current layer-0 state played so far; 0.5 means
        // halfway. Every window below reads this one value taken at the start of the method.
        float currentFrame = playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime;

        if(selectedObject != null)
        {
            if(selectedObject.transform == plunger)
            {
                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabLeft"))
                {
                    if (currentFrame > 0.125f && currentFrame < .25f)
                    {
                        // Window n covers normalized times between n/8 and (n+1)/8, and the
                        // inequality test skips the write when the pose already matches. The
                        // plunger has no pose for window 0 and keeps the one set by
                        // HandleAttacking.
                        if (plunger.localPosition != plungerPositionsLeft[1])
                        {
                            plunger.localPosition = plungerPositionsLeft[1];
                        }
                    }
                    if (currentFrame > .25f && currentFrame < .375f)
                    {
                        if (plunger.localPosition != plungerPositionsLeft[2])
                        {
                            plunger.localPosition = plungerPositionsLeft[2];
                        }
                    }
                    if (currentFrame > 0.375f && currentFrame < .5f)
                    {
                        if (plunger.localPosition != plungerPositionsLeft[3])
                        {
                            plunger.localPosition = plungerPositionsLeft[3];
                        }
                    }
                    if (currentFrame > 0.5f && currentFrame < .625f)
                    {
                        if (plunger.localPosition != plungerPositionsLeft[4])
                        {
                            plunger.localPosition = plungerPositionsLeft[4];
                        }
                    }
                    if (currentFrame > 0.625f && currentFrame < .75f)
                    {
                        if (plunger.localPosition != plungerPositionsLeft[5])
                        {
                            plunger.localPosition = plungerPositionsLeft[5];
                        }
                    }
                    if (currentFrame > .75f && currentFrame < .875f)
                    {
                        if (plunger.localPosition != plungerPositionsLeft[6])
                        {
                            plunger.localPosition = plungerPositionsLeft[6];
                        }
                    }
                    if (currentFrame > .875f && currentFrame < 1)
                    {
                        if (plunger.localPosition != plungerPositionsLeft[7])
                        {
                            plunger.localPosition = plungerPositionsLeft[7];
                        }
                    }
                }
                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabRight"))
                {
                    if (currentFrame > 0.125f && currentFrame < .25f)
                    {
                        if (plunger.localPosition != plungerPositionsRight[1])
                        {
                            plunger.localPosition = plungerPositionsRight[1];
                        }
                    }
                    if (currentFrame > .25f && currentFrame < .375f)
                    {
                        if (plunger.localPosition != plungerPositionsRight[2])
                        {
                            plunger.localPosition = plungerPositionsRight[2];
                        }
                    }
                    if (currentFrame > 0.375f && currentFrame < .5f)
                    {
                        if (plunger.localPosition != plungerPositionsRight[3])
                        {
                            plunger.localPosition = plungerPositionsRight[3];
                        }
                    }
                    if (currentFrame > 0.5f && currentFrame < .625f)
                    {
                        if (plunger.localPosition != plungerPositionsRight[4])
                        {
                            plunger.localPosition = plungerPositionsRight[4];
                        }
                    }
                    if (currentFrame > 0.625f && currentFrame < .75f)
                    {
                        if (plunger.localPosition != plungerPositionsRight[5])
                        {
                            plunger.localPosition = plungerPositionsRight[5];
                        }
                    }
                    if (currentFrame > .75f && currentFrame < .875f)
                    {
                        if (plunger.localPosition != plungerPositionsRight[6])
                        {
                            plunger.localPosition = plungerPositionsRight[6];
                        }
                    }
                    if (currentFrame > .875f && currentFrame < 1)
                    {
                        if (plunger.localPosition != plungerPositionsRight[7])
                        {
                            plunger.localPosition = plungerPositionsRight[7];
                        }
                    }
                }
                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabUp"))
                {
                    if (currentFrame > 0.125f && currentFrame < .25f)
                    {
                        if (plunger.localPosition != plungerPositionsUp[1])
                        {
                            plunger.localPosition = plungerPositionsUp[1];
                        }
                    }
                    if (currentFrame > .25f && currentFrame < .375f)
                    {
                        if (plunger.localPosition != plungerPositionsUp[2])
                        {
                            plunger.localPosition = plungerPositionsUp[2];
                        }
                    }
                    if (currentFrame > 0.375f && currentFrame < .5f)
                    {
                        if (plunger.localPosition != plungerPositionsUp[3])
                        {
                            plunger.localPosition = plungerPositionsUp[3];
                        }
                    }
                    if (currentFrame > 0.5f && currentFrame < .625f)
                    {
                        if (plunger.localPosition != plungerPositionsUp[4])
                        {
                            plunger.localPosition = plungerPositionsUp[4];
                        }
                    }
                    if (currentFrame > 0.625f && currentFrame < .75f)
                    {
                        if (plunger.localPosition != plungerPositionsUp[5])
                        {
                            plunger.localPosition = plungerPositionsUp[5];
                        }
                    }
                    if (currentFrame > .75f && currentFrame < .875f)
                    {
                        if (plunger.localPosition != plungerPositionsUp[6])
                        {
                            plunger.localPosition = plungerPositionsUp[6];
                        }
                    }
                    if (currentFrame > .875f && currentFrame < 1)
                    {
                        if (plunger.localPosition != plungerPositionsUp[7])
                        {
                            plunger.localPosition = plungerPositionsUp[7];
                        }
                    }
                }
                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabDown"))
                {
                    if (currentFrame > 0.125f && currentFrame < .25f)
                    {
                        if (plunger.localPosition != plungerPositionsDown[1])
                        {
                            plunger.localPosition = plungerPositionsDown[1];
                        }
                    }
                    if (currentFrame > .25f && currentFrame < .375f)
                    {
                        if (plunger.localPosition != plungerPositionsDown[2])
                        {
                            plunger.localPosition = plungerPositionsDown[2];
                        }
                    }
                    if (currentFrame > 0.375f && currentFrame < .5f)
                    {
                        if (plunger.localPosition != plungerPositionsDown[3])
                        {
                            plunger.localPosition = plungerPositionsDown[3];
                        }
                    }
                    if (currentFrame > 0.5f && currentFrame < .625f)
                    {
                        if (plunger.localPosition != plungerPositionsDown[4])
                        {
                            plunger.localPosition = plungerPositionsDown[4];
                        }
                    }
                    if (currentFrame > 0.625f && currentFrame < .75f)
                    {
                        if (plunger.localPosition != plungerPositionsDown[5])
                        {
                            plunger.localPosition = plungerPositionsDown[5];
                        }
                    }
                    if (currentFrame > .75f && currentFrame < .875f)
                    {
                        if (plunger.localPosition != plungerPositionsDown[6])
                        {
                            plunger.localPosition = plungerPositionsDown[6];
                        }
                    }
                    if (currentFrame > .875f && currentFrame < 1)
                    {
                        if (plunger.localPosition != plungerPositionsDown[7])
                        {
                            plunger.localPosition = plungerPositionsDown[7];
                        }
                    }
                }
            }

            // The broom uses the same eight windows and, like the plunger, skips window 0.
            if (selectedObject.transform == broom)
            {
                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabLeft"))
                {
                    if (currentFrame > 0.125f && currentFrame < .25f)
                    {
                        if (broom.transform.localPosition != broomPositionsLeft[1])
                        {
                            broom.transform.localPosition = broomPositionsLeft[1];
                        }
                    }
                    if (currentFrame > .25f && currentFrame < .375f)
                    {
                        if (broom.transform.localPosition != broomPositionsLeft[2])
                        {
                            broom.transform.localPosition = broomPositionsLeft[2];
                        }
                    }
                    if (currentFrame > 0.375f && currentFrame < .5f)
                    {
                        if (broom.transform.localPosition != broomPositionsLeft[3])
                        {
                            broom.transform.localPosition = broomPositionsLeft[3];
                        }
                    }
                    if (currentFrame > 0.5f && currentFrame < .625f)
                    {
                        if (broom.transform.localPosition != broomPositionsLeft[4])
                        {
                            broom.transform.localPosition = broomPositionsLeft[4];
                        }
                    }
                    if (currentFrame > 0.625f && currentFrame < .75f)
                    {
                        if (broom.transform.localPosition != broomPositionsLeft[5])
                        {
                            broom.transform.localPosition = broomPositionsLeft[5];
                        }
                    }
                    if (currentFrame > .75f && currentFrame < .875f)
                    {
                        if (broom.transform.localPosition != broomPositionsLeft[6])
                        {
                            broom.transform.localPosition = broomPositionsLeft[6];
                        }
                    }
                    if (currentFrame > .875f && currentFrame < 1)
                    {
                        if (broom.transform.localPosition != broomPositionsLeft[7])
                        {
                            broom.transform.localPosition = broomPositionsLeft[7];
                        }
                    }
                }
                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabRight"))
                {
                    if (currentFrame > 0.125f && currentFrame < .25f)
                    {
                        if (broom.transform.localPosition != broomPositionsRight[1])
                        {
                            broom.transform.localPosition = broomPositionsRight[1];
                        }
                    }
                    if (currentFrame > .25f && currentFrame < .375f)
                    {
                        if (broom.transform.localPosition != broomPositionsRight[2])
                        {
                            broom.transform.localPosition = broomPositionsRight[2];
                        }
                    }
                    if (currentFrame > 0.375f && currentFrame < .5f)
                    {
                        if (broom.transform.localPosition != broomPositionsRight[3])
                        {
                            broom.transform.localPosition = broomPositionsRight[3];
                        }
                    }
                    if (currentFrame > 0.5f && currentFrame < .625f)
                    {
                        if (broom.transform.localPosition != broomPositionsRight[4])
                        {
                            broom.transform.localPosition = broomPositionsRight[4];
                        }
                    }
                    if (currentFrame > 0.625f && currentFrame < .75f)
                    {
                        if (broom.transform.localPosition != broomPositionsRight[5])
                        {
                            broom.transform.localPosition = broomPositionsRight[5];
                        }
                    }
                    if (currentFrame > .75f && currentFrame < .875f)
                    {
                        if (broom.transform.localPosition != broomPositionsRight[6])
                        {
                            broom.transform.localPosition = broomPositionsRight[6];
                        }
                    }
                    if (currentFrame > .875f && currentFrame < 1)
                    {
                        if (broom.transform.localPosition != broomPositionsRight[7])
                        {
                            broom.transform.localPosition = broomPositionsRight[7];
                        }
                    }
                }
                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabUp"))
                {
                    if (currentFrame > 0.125f && currentFrame < .25f)
                    {
                        if (broom.transform.localPosition != broomPositionsUp[1])
                        {
                            broom.transform.localPosition = broomPositionsUp[1];
                        }
                    }
                    if (currentFrame > .25f && currentFrame < .375f)
                    {
                        if (broom.transform.localPosition != broomPositionsUp[2])
                        {
                            broom.transform.localPosition = broomPositionsUp[2];
                        }
                    }
                    if (currentFrame > 0.375f && currentFrame < .5f)
                    {
                        if (broom.transform.localPosition != broomPositionsUp[3])
                        {
                            broom.transform.localPosition = broomPositionsUp[3];
                        }
                    }
                    if (currentFrame > 0.5f && currentFrame < .625f)
                    {
                        if (broom.transform.localPosition != broomPositionsUp[4])
                        {
                            broom.transform.localPosition = broomPositionsUp[4];
                        }
                    }
                    if (currentFrame > 0.625f && currentFrame < .75f)
                    {
                        if (broom.transform.localPosition != broomPositionsUp[5])
                        {
                            broom.transform.localPosition = broomPositionsUp[5];
                        }
                    }
                    if (currentFrame > .75f && currentFrame < .875f)
                    {
                        if (broom.transform.localPosition != broomPositionsUp[6])
                        {
                            broom.transform.localPosition = broomPositionsUp[6];
                        }
                    }
                    if (currentFrame > .875f && currentFrame < 1)
                    {
                        if (broom.transform.localPosition != broomPositionsUp[7])
                        {
                            broom.transform.localPosition = broomPositionsUp[7];
                        }
                    }
                }
                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabDown"))
                {
                    if (currentFrame > 0.125f && currentFrame < .25f)
                    {
                        if (broom.transform.localPosition != broomPositionsDown[1])
                        {
                            broom.transform.localPosition = broomPositionsDown[1];
                        }
                    }
                    if (currentFrame > .25f && currentFrame < .375f)
                    {
                        if (broom.transform.localPosition != broomPositionsDown[2])
                        {
                            broom.transform.localPosition = broomPositionsDown[2];
                        }
                    }
                    if (currentFrame > 0.375f && currentFrame < .5f)
                    {
                        if (broom.transform.localPosition != broomPositionsDown[3])
                        {
                            broom.transform.localPosition = broomPositionsDown[3];
                        }
                    }
                    if (currentFrame > 0.5f && currentFrame < .625f)
                    {
                        if (broom.transform.localPosition != broomPositionsDown[4])
                        {
                            broom.transform.localPosition = broomPositionsDown[4];
                        }
                    }
                    if (currentFrame > 0.625f && currentFrame < .75f)
                    {
                        if (broom.transform.localPosition != broomPositionsDown[5])
                        {
                            broom.transform.localPosition = broomPositionsDown[5];
                        }
                    }
                    if (currentFrame > .75f && currentFrame < .875f)
                    {
                        if (broom.transform.localPosition != broomPositionsDown[6])
                        {
                            broom.transform.localPosition = broomPositionsDown[6];
                        }
                    }
                    if (currentFrame > .875f && currentFrame < 1)
                    {
                        if (broom.transform.localPosition != broomPositionsDown[7])
                        {
                            broom.transform.localPosition = broomPositionsDown[7];
                        }
                    }
                }
            }
           

            // For the bucket, the sprite serves as the once-per-window guard: pose and sprite
            // change together only when the sprite differs. Window 0 changes only the sprite and
            // spends one unit of water, so with waterLeft at 1 after a fill, one stab brings it to
            // 0, and HandleAttacking then refuses bucket stabs until the next WaterTub.
            if (selectedObject.transform == bucket)
            {
                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabLeft"))
                {
                    SpriteRenderer sprite = bucket.GetComponent<SpriteRenderer>();
                    if (currentFrame > 0 && currentFrame < .125f)
                    {
                        if(sprite.sprite != bucketSprites[0])
                        {
                            waterLeft--;
                            sprite.sprite = bucketSprites[0];
                        }
                    }
                    if (currentFrame > 0.125f && currentFrame < .25f)
                    {
                        if (sprite.sprite != bucketSprites[1])
                        {
                            bucket.localPosition = bucketPositionsLeft[1];
                            sprite.sprite = bucketSprites[1];
                        }
                    }
                    if (currentFrame > .25f && currentFrame < .375f)
                    {
                        if (sprite.sprite != bucketSprites[2])
                        {
                            bucket.localPosition = bucketPositionsLeft[2];
                            sprite.sprite = bucketSprites[2];
                        }
                    }
                    if (currentFrame > 0.375f && currentFrame < .5f)
                    {
                        if (sprite.sprite != bucketSprites[3])
                        {
                            bucket.localPosition = bucketPositionsLeft[3];
                            sprite.sprite = bucketSprites[3];
                            // In window 3 (0.375 to 0.5) the bucket's water hitbox collider is
                            // switched on. It stays on until the release block below turns it off
                            // when the attack ends.
                            bucket.gameObject.GetComponent<Bucket>().waterHitbox.GetComponent<BoxCollider2D>().enabled = true;
                        }
                    }
                    if (currentFrame > 0.5f && currentFrame < .625f)
                    {
                        if (sprite.sprite != bucketSprites[4])
                        {
                            bucket.localPosition = bucketPositionsLeft[4];
                            sprite.sprite = bucketSprites[4];
                        }
                    }
                    if (currentFrame > 0.625f && currentFrame < .75f)
                    {
                        if (sprite.sprite != bucketSprites[5])
                        {
                            bucket.localPosition = bucketPositionsLeft[5];
                            sprite.sprite = bucketSprites[5];
                        }
                    }
                    if (currentFrame > .75f && currentFrame < .875f)
                    {
                        if (sprite.sprite != bucketSprites[6])
                        {
                            bucket.localPosition = bucketPositionsLeft[6];
                            sprite.sprite = bucketSprites[6];
                        }
                    }
                    if (currentFrame > .875f && currentFrame < 1)
                    {
                        if (sprite.sprite != bucketSprites[7])
                        {
                            bucket.localPosition = bucketPositionsLeft[7];
                            sprite.sprite = bucketSprites[7];
                        }
                    }
                }
                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabRight"))
                {
                    SpriteRenderer sprite = bucket.GetComponent<SpriteRenderer>();
                    if (currentFrame > 0 && currentFrame < .125f)
                    {
                        if (sprite.sprite != bucketSprites[0])
                        {
                            waterLeft--;
                            sprite.sprite = bucketSprites[0];
                        }
                    }
                    if (currentFrame > 0.125f && currentFrame < .25f)
                    {
                        if (sprite.sprite != bucketSprites[1])
                        {
                            bucket.localPosition = bucketPositionsRight[1];
                            sprite.sprite = bucketSprites[1];
                        }
                    }
                    if (currentFrame > .25f && currentFrame < .375f)
                    {
                        if (sprite.sprite != bucketSprites[2])
                        {
                            bucket.localPosition = bucketPositionsRight[2];
                            sprite.sprite = bucketSprites[2];
                        }
                    }
                    if (currentFrame > 0.375f && currentFrame < .5f)
                    {
                        if (sprite.sprite != bucketSprites[3])
                        {
                            bucket.localPosition = bucketPositionsRight[3];
                            sprite.sprite = bucketSprites[3];
                            bucket.gameObject.GetComponent<Bucket>().waterHitbox.GetComponent<BoxCollider2D>().enabled = true;
                        }
                    }
                    if (currentFrame > 0.5f && currentFrame < .625f)
                    {
                        if (sprite.sprite != bucketSprites[4])
                        {
                            bucket.localPosition = bucketPositionsRight[4];
                            sprite.sprite = bucketSprites[4];
                        }
                    }
                    if (currentFrame > 0.625f && currentFrame < .75f)
                    {
                        if (sprite.sprite != bucketSprites[5])
                        {
                            bucket.localPosition = bucketPositionsRight[5];
                            sprite.sprite = bucketSprites[5];
                        }
                    }
                    if (currentFrame > .75f && currentFrame < .875f)
                    {
                        if (sprite.sprite != bucketSprites[6])
                        {
                            bucket.localPosition = bucketPositionsRight[6];
                            sprite.sprite = bucketSprites[6];
                        }
                    }
                    if (currentFrame > .875f && currentFrame < 1)
                    {
                        if (sprite.sprite != bucketSprites[7])
                        {
                            bucket.localPosition = bucketPositionsRight[7];
                            sprite.sprite = bucketSprites[7];
                        }
                    }
                }
                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabUp"))
                {
                    SpriteRenderer sprite = bucket.GetComponent<SpriteRenderer>();
                    if (currentFrame > 0 && currentFrame < .125f)
                    {
                        if (sprite.sprite != bucketSprites[0])
                        {
                            waterLeft--;
                            sprite.sprite = bucketSprites[0];
                        }
                    }
                    if (currentFrame > 0.125f && currentFrame < .25f)
                    {
                        if (sprite.sprite != bucketSprites[1])
                        {
                            bucket.localPosition = bucketPositionsUp[1];
                            sprite.sprite = bucketSprites[1];
                        }
                    }
                    if (currentFrame > .25f && currentFrame < .375f)
                    {
                        if (sprite.sprite != bucketSprites[2])
                        {
                            bucket.localPosition = bucketPositionsUp[2];
                            sprite.sprite = bucketSprites[2];
                        }
                    }
                    if (currentFrame > 0.375f && currentFrame < .5f)
                    {
                        if (sprite.sprite != bucketSprites[3])
                        {
                            bucket.localPosition = bucketPositionsUp[3];
                            sprite.sprite = bucketSprites[3];
                            bucket.gameObject.GetComponent<Bucket>().waterHitbox.GetComponent<BoxCollider2D>().enabled = true;
                        }
                    }
                    if (currentFrame > 0.5f && currentFrame < .625f)
                    {
                        if (sprite.sprite != bucketSprites[4])
                        {
                            bucket.localPosition = bucketPositionsUp[4];
                            sprite.sprite = bucketSprites[4];
                        }
                    }
                    if (currentFrame > 0.625f && currentFrame < .75f)
                    {
                        if (sprite.sprite != bucketSprites[5])
                        {
                            bucket.localPosition = bucketPositionsUp[5];
                            sprite.sprite = bucketSprites[5];
                        }
                    }
                    if (currentFrame > .75f && currentFrame < .875f)
                    {
                        if (sprite.sprite != bucketSprites[6])
                        {
                            bucket.localPosition = bucketPositionsUp[6];
                            sprite.sprite = bucketSprites[6];
                        }
                    }
                    if (currentFrame > .875f && currentFrame < 1)
                    {
                        if (sprite.sprite != bucketSprites[7])
                        {
                            bucket.localPosition = bucketPositionsUp[7];
                            sprite.sprite = bucketSprites[7];
                        }
                    }
                }
                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabDown"))
                {
                    SpriteRenderer sprite = bucket.GetComponent<SpriteRenderer>();
                    if (currentFrame > 0 && currentFrame < .125f)
                    {
                        if (sprite.sprite != bucketSprites[0])
                        {

                            waterLeft--;
                            sprite.sprite = bucketSprites[0];
                        }
                    }
                    if (currentFrame > 0.125f && currentFrame < .25f)
                    {
                        if (sprite.sprite != bucketSprites[1])
                        {
                            bucket.localPosition = bucketPositionsDown[1];
                            sprite.sprite = bucketSprites[1];
                        }
                    }
                    if (currentFrame > .25f && currentFrame < .375f)
                    {
                        if (sprite.sprite != bucketSprites[2])
                        {
                            bucket.localPosition = bucketPositionsDown[2];
                            sprite.sprite = bucketSprites[2];
                        }
                    }
                    if (currentFrame > 0.375f && currentFrame < .5f)
                    {
                        if (sprite.sprite != bucketSprites[3])
                        {
                            bucket.localPosition = bucketPositionsDown[3];
                            sprite.sprite = bucketSprites[3];
                            bucket.gameObject.GetComponent<Bucket>().waterHitbox.GetComponent<BoxCollider2D>().enabled = true;
                        }
                    }
                    if (currentFrame > 0.5f && currentFrame < .625f)
                    {
                        if (sprite.sprite != bucketSprites[4])
                        {
                            bucket.localPosition = bucketPositionsDown[4];
                            sprite.sprite = bucketSprites[4];
                        }
                    }
                    if (currentFrame > 0.625f && currentFrame < .75f)
                    {
                        if (sprite.sprite != bucketSprites[5])
                        {
                            bucket.localPosition = bucketPositionsDown[5];
                            sprite.sprite = bucketSprites[5];
                        }
                    }
                    if (currentFrame > .75f && currentFrame < .875f)
                    {
                        if (sprite.sprite != bucketSprites[6])
                        {
                            bucket.localPosition = bucketPositionsDown[6];
                            sprite.sprite = bucketSprites[6];
                        }
                    }
                    if (currentFrame > .875f && currentFrame < 1)
                    {
                        if (sprite.sprite != bucketSprites[7])
                        {
                            bucket.localPosition = bucketPositionsDown[7];
                            sprite.sprite = bucketSprites[7];
                        }
                    }
                }
            }
        }
        // Release step: once no stab or pull is active, a tool still parented to the player is
        // detached and hung from the player again. It reuses an existing HingeJoint2D or adds one
        // anchored 0.42 units up the tool and pinned to the player's origin. Because the tool is
        // unparented here, the test fails on later frames and this runs once per stab.
        if (!attacking && plunger.transform.parent == this.transform && pulling == false)
        {
            print("hello");
            plunger.transform.parent = null;
            if (plunger.GetComponent<HingeJoint2D>())
            {
                plunger.GetComponent<HingeJoint2D>().enabled = true;
                // After a stab the tool hangs with gravityScale 1, lighter than the 3 set when it
                // was first picked up.
                plunger.GetComponent<Rigidbody2D>().gravityScale = 1f;
                plunger.GetComponent<HingeJoint2D>().connectedAnchor = Vector3.zero;
            }
            if (!plunger.GetComponent<HingeJoint2D>())
            {
                HingeJoint2D hinge = plunger.gameObject.AddComponent<HingeJoint2D>();
                hinge.connectedBody = rBody;
                hinge.anchor = new Vector2(0, 0.42f);

                // Turning off auto-configuration keeps connectedAnchor at zero, so the tool swings
                // about the player's origin instead of wherever it sat when the joint was created.
                hinge.autoConfigureConnectedAnchor = false;
                hinge.connectedAnchor = Vector3.zero;
            }
            // Restores solid collisions for the held object, undoing the trigger state set when
            // the stab began.
            selectedObject.gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
        }
        // The broom is released the same way as the plunger.
        if (!attacking && broom.transform.parent == this.transform && !pulling)
        {

            broom.transform.parent = null;
            if (broom.GetComponent<HingeJoint2D>())
            {
                broom.GetComponent<HingeJoint2D>().enabled = true;
                broom.GetComponent<Rigidbody2D>().gravityScale = 1f;
                broom.GetComponent<HingeJoint2D>().connectedAnchor = Vector3.zero;
            }
            if (!broom.GetComponent<HingeJoint2D>())
            {
                HingeJoint2D hinge = broom.gameObject.AddComponent<HingeJoint2D>();
                hinge.connectedBody = rBody;
                hinge.anchor = new Vector2(0, 0.42f);

                hinge.autoConfigureConnectedAnchor = false;
                hinge.connectedAnchor = Vector3.zero;
            }
            selectedObject.gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
        }
        if (!attacking && bucket.transform.parent == this.transform && !pulling)
        {
            // The bucket's water hitbox is switched off before the bucket is detached, ending the
            // hit area enabled in window 3 of the stab.
            bucket.gameObject.GetComponent<Bucket>().waterHitbox.GetComponent<BoxCollider2D>().enabled = false;
            bucket.transform.parent = null;
            if (bucket.GetComponent<HingeJoint2D>())
            {
                bucket.GetComponent<HingeJoint2D>().enabled = true;
                bucket.GetComponent<Rigidbody2D>().gravityScale = 1f;
                bucket.GetComponent<HingeJoint2D>().connectedAnchor = Vector3.zero;
            }
            if (!bucket.GetComponent<HingeJoint2D>())
            {
                HingeJoint2D hinge = bucket.gameObject.AddComponent<HingeJoint2D>();
                hinge.connectedBody = rBody;
                hinge.anchor = new Vector2(0, 0.42f);

                hinge.autoConfigureConnectedAnchor = false;
                hinge.connectedAnchor = Vector3.zero;
            }
            selectedObject.gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
        }

    }

    /// <summary>
    /// Hit-stop: slows the animator to 0.1 for pauseTime seconds and saves the speed it replaces
    /// for Update to restore. timeAttacked is pushed forward by the same pauseTime, which delays
    /// HandleAttacking's end test so the frozen time does not count against the attack.
    /// </summary>
    public void PauseAttack(Vector3 pos)
    {
        savedSpeed = rBody.velocity;
        attackSpeed = playerAnim.speed;
        timePaused = Time.time;
        timeAttacked += pauseTime;
        paused = true;
        playerAnim.speed = .1f;
    }

    /// <summary>
    /// Picks items up only on trigger entry and only while empty-handed. A tool's trigger is
    /// accepted unless its thrown flag is set, and the tool is then hung from the player by a hinge
    /// with gravityScale 3, no linear drag and angular drag 0.5, while its CollisionBox collider is
    /// disabled. Since only entry is handled, a player still touching a tool when its cooldown ends
    /// must leave and re-enter to take it.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (selectedObject == null)
        {
            if (plungerThrown == false)
            {
                if (col.tag == "Plunger")
                {
                    // PickUpObject sets selectedObject, which the lines below then read to reach
                    // the Plunger component, so this call must come first.
                    PickUpObject(col.gameObject);

                    // Detaching first undoes any parenting left from a stab, so only the hinge
                    // ties the tool to the player.
                    plunger.transform.parent = null;
                    if (plunger.GetComponent<HingeJoint2D>())
                    {
                        plunger.GetComponent<HingeJoint2D>().enabled = true;
                        plunger.GetComponent<Rigidbody2D>().gravityScale = 3;
                        plunger.GetComponent<HingeJoint2D>().connectedAnchor = Vector3.zero;
                        plunger.GetComponent<Rigidbody2D>().drag = 0;
                        plunger.GetComponent<Rigidbody2D>().angularDrag = .5f;
                        selectedObject.GetComponent<Plunger>().CollisionBox.GetComponent<BoxCollider2D>().enabled = false;
                    }
                    // When no hinge exists yet, one is added connected to the player's body,
                    // anchored 0.42 units up the tool and pinned to the player's origin; later
                    // pickups re-enable it instead.
                    if (!plunger.GetComponent<HingeJoint2D>())
                    {
                        HingeJoint2D hinge = plunger.gameObject.AddComponent<HingeJoint2D>();
                        hinge.connectedBody = rBody;
                        hinge.anchor = new Vector2(0, 0.42f);
                        plunger.GetComponent<Rigidbody2D>().gravityScale = 3;
                        hinge.autoConfigureConnectedAnchor = false;
                        hinge.connectedAnchor = Vector3.zero;
                        plunger.GetComponent<Rigidbody2D>().drag = 0;
                        plunger.GetComponent<Rigidbody2D>().angularDrag = .5f;
                        selectedObject.GetComponent<Plunger>().CollisionBox.GetComponent<BoxCollider2D>().enabled = false;
                    }

                }
            }

            if (broomThrown == false)
            {
                if (col.tag == "Broom")
                {
                    PickUpObject(col.gameObject);

                    broom.transform.parent = null;
                    if (broom.GetComponent<HingeJoint2D>())
                    {
                        broom.GetComponent<HingeJoint2D>().enabled = true;
                        broom.GetComponent<Rigidbody2D>().gravityScale = 3;
                        broom.GetComponent<HingeJoint2D>().connectedAnchor = Vector3.zero;
                        broom.GetComponent<Rigidbody2D>().drag = 0;
                        broom.GetComponent<Rigidbody2D>().angularDrag = .5f;
                        selectedObject.GetComponent<Broom>().CollisionBox.GetComponent<BoxCollider2D>().enabled = false;
                    }
                    if (!broom.GetComponent<HingeJoint2D>())
                    {
                        HingeJoint2D hinge = broom.gameObject.AddComponent<HingeJoint2D>();
                        hinge.connectedBody = rBody;
                        hinge.anchor = new Vector2(0, 0.42f);
                        broom.GetComponent<Rigidbody2D>().gravityScale = 3;
                        hinge.autoConfigureConnectedAnchor = false;
                        broom.GetComponent<Rigidbody2D>().drag = 0;
                        broom.GetComponent<Rigidbody2D>().angularDrag = .5f;
                        hinge.connectedAnchor = Vector3.zero;
                        selectedObject.GetComponent<Broom>().CollisionBox.GetComponent<BoxCollider2D>().enabled = false;
                    }

                }
            }

            if (torchThrown == false)
            {
                if (col.tag == "Torch")
                {
                    // The torch is picked up and carried like the other tools, but HandleAttacking
                    // never stabs with it, so it only swings on its hinge until thrown.
                    PickUpObject(col.gameObject);

                    torch.transform.parent = null;
                    if (torch.GetComponent<HingeJoint2D>())
                    {
                        torch.GetComponent<HingeJoint2D>().enabled = true;
                        torch.GetComponent<Rigidbody2D>().gravityScale = 3;
                        torch.GetComponent<Rigidbody2D>().drag = 0;
                        torch.GetComponent<Rigidbody2D>().angularDrag = .5f;
                        torch.GetComponent<HingeJoint2D>().connectedAnchor = Vector3.zero;
                        selectedObject.GetComponent<Torch>().CollisionBox.GetComponent<BoxCollider2D>().enabled = false;
                    }
                    if (!torch.GetComponent<HingeJoint2D>())
                    {
                        HingeJoint2D hinge = torch.gameObject.AddComponent<HingeJoint2D>();
                        hinge.connectedBody = rBody;
                        hinge.anchor = new Vector2(0, 0.42f);
                        torch.GetComponent<Rigidbody2D>().gravityScale = 3;
                        hinge.autoConfigureConnectedAnchor = false;
                        torch.GetComponent<Rigidbody2D>().drag = 0;
                        torch.GetComponent<Rigidbody2D>().angularDrag = .5f;
                        hinge.connectedAnchor = Vector3.zero;
                        selectedObject.GetComponent<Torch>().CollisionBox.GetComponent<BoxCollider2D>().enabled = false;
                    }

                }
            }

            if (bucketThrown == false)
            {
                if (col.tag == "Bucket")
                {
                    // Picking the bucket up does not touch waterLeft; its water is tracked
                    // separately.
                    PickUpObject(col.gameObject);

                    bucket.transform.parent = null;
                    if (bucket.GetComponent<HingeJoint2D>())
                    {
                        bucket.GetComponent<HingeJoint2D>().enabled = true;
                        bucket.GetComponent<Rigidbody2D>().gravityScale = 3;
                        bucket.GetComponent<HingeJoint2D>().connectedAnchor = Vector3.zero;
                        bucket.GetComponent<Rigidbody2D>().drag = 0;
                        bucket.GetComponent<Rigidbody2D>().angularDrag = .5f;
                        selectedObject.GetComponent<Bucket>().CollisionBox.GetComponent<BoxCollider2D>().enabled = false;
                    }
                    if (!bucket.GetComponent<HingeJoint2D>())
                    {
                        HingeJoint2D hinge = bucket.gameObject.AddComponent<HingeJoint2D>();
                        hinge.connectedBody = rBody;
                        hinge.anchor = new Vector2(0, 0.42f);
                        bucket.GetComponent<Rigidbody2D>().gravityScale = 3;
                        hinge.autoConfigureConnectedAnchor = false;
                        hinge.connectedAnchor = Vector3.zero;
                        bucket.GetComponent<Rigidbody2D>().drag = 0;
                        bucket.GetComponent<Rigidbody2D>().angularDrag = .5f;
                        selectedObject.GetComponent<Bucket>().CollisionBox.GetComponent<BoxCollider2D>().enabled = false;
                    }

                }
            }

            // Wood pile: the wood bundle (permanentWood's parent) is activated, selected through
            // PickUpObject and attached to the player at its origin with three throws available.
            // Unlike the tools, it is held by plain parenting, not a hinge.
            if (col.tag == "WoodPile")
            {
                permanentWood.transform.parent.gameObject.SetActive(true);
                PickUpObject(permanentWood.gameObject);
                permanentWood.transform.parent.parent = transform;
                permanentWood.transform.parent.localPosition = Vector3.zero;

                woodLeft = 3;
            }
        }
        // Runs whether or not a pickup happened above. Touching a WaterTub while holding the
        // bucket gives one unit of water and shows sprite 8. Because sprite 8 differs from sprite
        // 0, window 0 of the next stab spends that water.
        if (selectedObject == bucket.gameObject)
        {
            if (col.tag == "WaterTub")
            {
                print("yea");
                waterLeft = 1;
                bucket.GetComponent<SpriteRenderer>().sprite = bucketSprites[8];
            }
        }
        
    }
    private void OnTriggerExit2D(Collider2D col)
    {
    }

    /// <summary>
    /// Switches sword hit colliders on and off by animation progress. For SwordU and SwordD the
    /// clip is split into sixths: hitbox 0 is live from 3/6 to 4/6, hitbox 1 from 4/6 to 5/6, and
    /// hitbox 2 from 5/6 to 0.95. Each step switches the previous hitbox off.
    /// </summary>
    void Hitboxes()
    {
        float currentFrame = playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime;
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("SwordU"))
        {
            // Each step also checks that its own hitbox is still off, so switching it on and the
            // previous one off happens once on entering the window, not on every frame.
            if (currentFrame > .5f && currentFrame < .6666667f && SwordUHitboxes[0].GetComponent<Collider2D>().enabled == false)
            {
                SwordUHitboxes[0].GetComponent<Collider2D>().enabled = true;
            }
            if (currentFrame > .6666667f && currentFrame < .8333333f && SwordUHitboxes[1].GetComponent<Collider2D>().enabled == false)
            {
                SwordUHitboxes[0].GetComponent<Collider2D>().enabled = false;
                SwordUHitboxes[1].GetComponent<Collider2D>().enabled = true;
            }
            if (currentFrame > .8333333f && currentFrame < 1 && SwordUHitboxes[2].GetComponent<Collider2D>().enabled == false)
            {
                SwordUHitboxes[1].GetComponent<Collider2D>().enabled = false;
                SwordUHitboxes[2].GetComponent<Collider2D>().enabled = true;
            }

            // The switch-on test above still passes at 0.95 and later, so each call re-enables
            // hitbox 2 and this block turns it off again; the collider ends every such call
            // disabled.
            if (currentFrame >= .95f)
            {
                if (SwordUHitboxes[2].GetComponent<Collider2D>().enabled == true)
                {

                    SwordUHitboxes[2].GetComponent<Collider2D>().enabled = false;
                }
            }

        }
        // SwordD follows the same three-step schedule as SwordU with its own hitbox array.
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("SwordD"))
        {
            if (currentFrame > .5f && currentFrame < .6666667f && SwordDHitboxes[0].GetComponent<Collider2D>().enabled == false)
            {
                SwordDHitboxes[0].GetComponent<Collider2D>().enabled = true;
            }
            if (currentFrame > .6666667f && currentFrame < .8333333f && SwordDHitboxes[1].GetComponent<Collider2D>().enabled == false)
            {
                SwordDHitboxes[0].GetComponent<Collider2D>().enabled = false;
                SwordDHitboxes[1].GetComponent<Collider2D>().enabled = true;
            }
            if (currentFrame > .8333333f && currentFrame < 1 && SwordDHitboxes[2].GetComponent<Collider2D>().enabled == false)
            {
                SwordDHitboxes[1].GetComponent<Collider2D>().enabled = false;
                SwordDHitboxes[2].GetComponent<Collider2D>().enabled = true;
            }

            if (currentFrame >= .95f)
            {
                if (SwordDHitboxes[2].GetComponent<Collider2D>().enabled == true)
                {

                    SwordDHitboxes[2].GetComponent<Collider2D>().enabled = false;
                }
            }
        }
        // Side swings start later: the first of two hitboxes comes on at 4/6 of the clip, the
        // second at 5/6, and the second is switched off from 0.95 onward as in the vertical
        // swings.
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("SwordL"))
        {
            if (currentFrame > .6666667f && currentFrame < .8333333f && SwordLHitboxes[0].GetComponent<Collider2D>().enabled == false)
            {

                SwordLHitboxes[0].GetComponent<Collider2D>().enabled = true;
            }
            if (currentFrame > .8333333f && currentFrame < 1 && SwordLHitboxes[1].GetComponent<Collider2D>().enabled == false)
            {
                SwordLHitboxes[0].GetComponent<Collider2D>().enabled = false;
                SwordLHitboxes[1].GetComponent<Collider2D>().enabled = true;
            }
            if (currentFrame >= .95f)
            {
                if (SwordLHitboxes[1].GetComponent<Collider2D>().enabled == true)
                {

                    SwordLHitboxes[1].GetComponent<Collider2D>().enabled = false;
                }
            }
        }
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("SwordR"))
        {
            if (currentFrame > .6666667f && currentFrame < .8333333f && SwordRHitboxes[0].GetComponent<Collider2D>().enabled == false)
            {
                SwordRHitboxes[0].GetComponent<Collider2D>().enabled = true;
            }
            if (currentFrame > .8333333f && currentFrame < 1 && SwordRHitboxes[1].GetComponent<Collider2D>().enabled == false)
            {
                SwordRHitboxes[0].GetComponent<Collider2D>().enabled = false;
                SwordRHitboxes[1].GetComponent<Collider2D>().enabled = true;
            }

            if (currentFrame >= .95f)
            {
                if (SwordRHitboxes[1].GetComponent<Collider2D>().enabled == true)
                {

                    SwordRHitboxes[1].GetComponent<Collider2D>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Tints the player's sprite red, except while dying.
    /// </summary>
    public void FlashRed()
    {
        if (!dying)
            playerSprite.color = Color.red;
    }

    /// <summary>
    /// Starts the death sequence. Animator speed is reset to 1 because Anims may have slowed it to
    /// zero, and timeDied starts the deathTime countdown that Update uses to respawn.
    /// </summary>
    public void Die()
    {
        dying = true;
        playerAnim.speed = 1;
        playerAnim.Play("Death");
        timeDied = Time.time;
    }

    public void Interact()
    {

    }

    /// <summary>
    /// Begins pulling a block, but only while a stab clip is current; otherwise nothing changes.
    /// The stab direction chooses where the player stands and which pull clip plays: after StabLeft
    /// the player is placed 1.2 units right of and 0.3 above the block. The plunger is then pinned
    /// to the player as in a stab, made kinematic and a trigger, and the block is stored for
    /// PullBlockBack. The plunger must already have a HingeJoint2D.
    /// </summary>
    public void BeginPull(Transform blockPos)
    {
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabLeft"))
        {
            transform.position = blockPos.position + new Vector3(1.2f, 0.3f, 0);
            pulling = true;
            playerAnim.Play("PullL");
            plunger.transform.rotation = Quaternion.Euler(0, 0, -90);
            plunger.transform.parent = transform;
            plunger.transform.localPosition = new Vector3(-.25f, -.294f, 0);
            plunger.gameObject.GetComponent<HingeJoint2D>().enabled = false;
            plunger.gameObject.GetComponent<Rigidbody2D>().angularVelocity = 0;
            plunger.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            plunger.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
            plunger.gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
            // A kinematic body is not moved by gravity or contacts, so the plunger stays where it
            // is pinned; ReleaseGrabbedBlock turns this off again.
            plunger.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            attachedBlock = blockPos;
        }
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabRight"))
        {
            transform.position = blockPos.position + new Vector3(-1.2f, 0.3f, 0);
            pulling = true;
            playerAnim.Play("PullR");
            plunger.transform.rotation = Quaternion.Euler(0, 0, 90);
            plunger.transform.parent = transform;
            plunger.transform.localPosition = new Vector3(.25f, -.294f, 0);
            plunger.gameObject.GetComponent<HingeJoint2D>().enabled = false;
            plunger.gameObject.GetComponent<Rigidbody2D>().angularVelocity = 0;
            plunger.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            plunger.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
            plunger.gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
            plunger.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            attachedBlock = blockPos;
        }
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabUp"))
        {
            transform.position = blockPos.position + new Vector3(0, -1.4f, 0);
            pulling = true;
            playerAnim.Play("PullU");
            plunger.transform.rotation = Quaternion.Euler(0, 0, 180);
            plunger.transform.parent = transform;
            plunger.transform.localPosition = new Vector3(.27f, .39f, 0);
            plunger.gameObject.GetComponent<HingeJoint2D>().enabled = false;
            plunger.gameObject.GetComponent<Rigidbody2D>().angularVelocity = 0;
            plunger.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            plunger.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
            plunger.gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
            plunger.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            attachedBlock = blockPos;
        }
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("StabDown"))
        {
            transform.position = blockPos.position + new Vector3(0, 1.4f, 0);
            pulling = true;
            playerAnim.Play("PullD");
            plunger.transform.rotation = Quaternion.Euler(0, 0, 0);
            plunger.transform.parent = transform;
            plunger.transform.localPosition = new Vector3(-.27f, -.39f, 0);
            plunger.gameObject.GetComponent<HingeJoint2D>().enabled = false;
            plunger.gameObject.GetComponent<Rigidbody2D>().angularVelocity = 0;
            plunger.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            plunger.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
            plunger.gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
            plunger.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            attachedBlock = blockPos;
        }
    }

    /// <summary>
    /// Runs every frame while pulling. It snaps the player back to the same offset from the block,
    /// so the player follows the block, and on a left click it nudges the block 0.3 units toward
    /// the player. For PullL the player sits at +1.2 on x, so the block moves +0.3 on x.
    /// </summary>
    public void PullBlockBack()
    {
        if (pulling)
        {
            // The pull clip, not a stored direction, decides which side applies, so if the
            // animator leaves the four pull states, snapping and nudging stop while pulling stays
            // true.
            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("PullL"))
            {
                transform.position = attachedBlock.position + new Vector3(1.2f, 0.3f, 0);
                if (Input.GetMouseButtonDown(0))
                {
                    // MovePosition takes effect in the next physics step, so the snap above used
                    // the block's old position, and the player catches up on the following frame.
                    attachedBlock.GetComponent<Rigidbody2D>().MovePosition(attachedBlock.transform.position + new Vector3(.3f, 0, 0));
                }
            }
            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("PullR"))
            {
                transform.position = attachedBlock.position + new Vector3(-1.2f, 0.3f, 0);
                if (Input.GetMouseButtonDown(0))
                {
                    attachedBlock.GetComponent<Rigidbody2D>().MovePosition(attachedBlock.transform.position - new Vector3(.3f, 0, 0));
                }
            }
            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("PullU"))
            {
                transform.position = attachedBlock.position + new Vector3(0, -1.4f, 0);
                if (Input.GetMouseButtonDown(0))
                {
                    attachedBlock.GetComponent<Rigidbody2D>().MovePosition(attachedBlock.transform.position - new Vector3(0, .3f, 0));
                }
            }
            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("PullD"))
            {
                transform.position = attachedBlock.position + new Vector3(0, 1.4f, 0);
                if (Input.GetMouseButtonDown(0))
                {
                    attachedBlock.GetComponent<Rigidbody2D>().MovePosition(attachedBlock.transform.position + new Vector3(0, .3f, 0));
                }
            }
        }
    }

    /// <summary>
    /// Ends a pull: clears pulling, switches from the pull clip to the matching idle clip, forgets
    /// the block, and hangs the plunger back on its hinge with gravity 1, a solid collider and a
    /// non-kinematic body. The idle tests still see the pull state in this frame, because Play only
    /// changes the state on the animator's next update.
    /// </summary>
    public void ReleaseGrabbedBlock()
    {
        pulling = false;
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("PullL"))
        {
            playerAnim.Play("IdleLeft");
        }
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("PullR"))
        {
            playerAnim.Play("IdleRight");
        }
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("PullU"))
        {
            playerAnim.Play("IdleUp");
        }
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("PullD"))
        {
            playerAnim.Play("IdleDown");
        }
        attachedBlock = null;
        plunger.transform.parent = null;
        if (plunger.GetComponent<HingeJoint2D>())
        {
            plunger.GetComponent<HingeJoint2D>().enabled = true;
            plunger.GetComponent<Rigidbody2D>().gravityScale = 1f;
            plunger.GetComponent<HingeJoint2D>().connectedAnchor = Vector3.zero;
            plunger.gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
            plunger.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
        }
        // Also clears the Plunger component's grabbing flag, whichever branch above ran.
        plunger.GetComponent<Plunger>().grabbing = false;
    }
    /// <summary>
    /// Selects the parent of the touched object, not the object itself, so the collider passed in
    /// must be a child of the item's root. A parentless object has a null transform.parent, which
    /// would throw here.
    /// </summary>
    public void PickUpObject(GameObject carriedObject)
    {
            selectedObject = carriedObject.transform.parent.gameObject;
    }

    /// <summary>
    /// Throws the held item toward the mouse. An item with a Rigidbody2D gets an impulse along the
    /// player-to-mouse vector, no gravity, drag 3 on both axes and its hinge disabled, then starts
    /// its pickup cooldown and is deselected; the plunger's CollisionBox is switched back on. A
    /// held wood bundle instead spawns a Wood copy and uses up one of woodLeft.
    /// </summary>
    public void YeetItem()
    {
        if(selectedObject != null)
        {
            if (selectedObject.GetComponent<Rigidbody2D>())
            {
                Rigidbody2D rbody = selectedObject.GetComponent<Rigidbody2D>();
                Vector2 dir = mousePos - new Vector2(transform.position.x, transform.position.y);
                // The impulse grows with the distance to the cursor: a cursor 5 units right of the
                // player gives (5, 0) × 0.0002 = (0.001, 0).
                rbody.AddForce(dir * .0002f, ForceMode2D.Impulse);
                rbody.gravityScale = 0;
                rbody.isKinematic = false;
                rbody.drag = 3;
                rbody.angularDrag = 3;
                if (selectedObject.GetComponent<HingeJoint2D>())
                {
                    selectedObject.GetComponent<HingeJoint2D>().enabled = false;
                }
                // Records the throw time for the matching tool so Update can clear its thrown flag
                // after throwPickupDelay.
                if (selectedObject.transform == plunger)
                {
                    timeThrownPlunger = Time.time;
                    selectedObject.GetComponent<Plunger>().CollisionBox.GetComponent<BoxCollider2D>().enabled = true;
                    plungerThrown = true;
                }
                if (selectedObject.transform == broom)
                {
                    timeThrownBroom = Time.time;
                    broomThrown = true;
                }
                if (selectedObject.transform == torch)
                {
                    timeTorchThrown = Time.time;
                    torchThrown = true;
                }
                if (selectedObject.transform == bucket)
                {
                    timeThrownBucket = Time.time;
                    bucketThrown = true;
                }

                // Clearing the selection lets OnTriggerEnter2D pick up another item at once,
                // though not the tool just thrown until its cooldown ends.
                selectedObject = null;
            }
            // Wood throw: the held bundle stays attached and a new Wood instance flies instead,
            // with twice the tools' impulse factor and a spin of 1000 degrees per second. Starting
            // from 3 at a WoodPile, the third throw brings woodLeft to 0, which detaches and hides
            // the bundle and empties the player's hands.
            if(selectedObject == shameWood)
            {
                Rigidbody2D rbody = Instantiate(Wood,transform.position,Quaternion.Euler(0,0,0)).GetComponent<Rigidbody2D>();
                Vector2 dir = mousePos - new Vector2(transform.position.x, transform.position.y);
                rbody.AddForce(dir * .0004f, ForceMode2D.Impulse);
                rbody.gravityScale = 0;
                rbody.isKinematic = false;
                rbody.drag = 3;
                rbody.angularDrag = 3;
                rbody.angularVelocity = 1000;
                woodLeft--;
                if(woodLeft == 0)
                {
                    permanentWood.transform.parent.parent = null;
                    permanentWood.transform.parent.gameObject.SetActive(false);
                    selectedObject = null;
                }
            }
            
        }
        
        
        
    }

}
