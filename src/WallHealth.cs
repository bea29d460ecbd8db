/*
 * Tracks one wall block's health, fire and frost, and its movement out of the wall. Rock calls
 * LoseHealth, ArrowHit, Freeze and Ignite; the water hitbox calls Shake and QuenchFire; wood
 * pieces call GainHealth. Update applies heat and frost thresholds, burn damage and the arrow
 * cooldown. It then runs CorrectPosition, which holds the block within one unit of its start on
 * its outDir axis and breaks it at that distance. A broken block hides its images, shows the
 * repair UI and counts once in deadCount until clicks through Replace restore it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WallHealth : MonoBehaviour
{
    public AudioSource breaks;
    private HealthBar healthBar;
    /// <summary>
    /// Time of the last ArrowHit; Update marks the wall slot ready timeDelay (2) seconds later.
    /// </summary>
    private float timeHitByArrow;
    private float timeDelay;
    private bool arrowHit;
    /// <summary>
    /// Index into controller.walls whose ready flag this block sets.
    /// </summary>
    public int blockIndex;
    public GameController controller;
    public Image blueBar;
    /// <summary>
    /// Set on every break; the !dead checks make deadCount count each break only once. Only Replace
    /// clears it.
    /// </summary>
    private bool dead;
    private Collider2D col;
    public GameObject repairUI;
    public SpriteRenderer rend;
    public Sprite[] woodSprites;
    public Image healthImage;
    public Color fullHealth;
    public Color medHealth;
    public Color noHealth;
    private float maxHealth;
    /// <summary>
    /// Kept within 0 to maxHealth (100) by both LoseHealth and GainHealth.
    /// </summary>
    private float currentHealth;
    private float ratio;
    private bool onFire;
    private float timeIgnited;
    /// <summary>
    /// Seconds between one-point burn ticks.
    /// </summary>
    public float fireTick;
    private bool frozen;
    private float frozenDamageModifier;
    private float originalDamageModifier;
    /// <summary>
    /// 1 normally and 3 while frozen; it scales damage in LoseHealth only.
    /// </summary>
    private float currentDamageModifier;
    private float originalMass;
    /// <summary>
    /// Applied to the body: 5 normally and 1 while frozen.
    /// </summary>
    private float currentMass;
    private float frozenMass;
    public ParticleSystem fire;
    public SpriteRenderer frozenSprite;
    private Rigidbody2D rBody;
    private GameObject playerObj;
    /// <summary>
    /// Start maps 0 to +x, 1 to -x, 2 to +y and 3 to -y in outDirVec. Any other value leaves
    /// outDirVec zero, and CorrectPosition then does nothing.
    /// </summary>
    public int outDir;
    private Vector2 outDirVec;
    /// <summary>
    /// Overwritten with the spawn position in Start; CorrectPosition measures the one-unit limit
    /// from here.
    /// </summary>
    public Vector2 startPos;
    public GameObject savedBatteringRam;
    public GameObject savedClaw;
    /// <summary>
    /// Selects which set of movement rules CorrectPosition applies; CorrectPosition clears it when
    /// it ends a claw.
    /// </summary>
    public bool grabbed;
    public GameObject images;
    /// <summary>
    /// A value above zero is heat, which ignites the block past fireLimit. A value below zero is
    /// cold after Freeze, which thaws the block once it rises past freezeLimit.
    /// </summary>
    public float fireTimer;
    public float fireLimit;
    public float freezeLimit;
    // Start is called before the first frame update
    void Start()
    {
        // Replaces any inspector value of breaks with this object's own AudioSource.
        breaks = GetComponent<AudioSource>();
        // Needs objects tagged HealthBar, Controller and Player in the scene when this starts.
        healthBar = GameObject.FindGameObjectWithTag("HealthBar").GetComponent<HealthBar>();
        timeDelay = 2f;
        controller = GameObject.FindGameObjectWithTag("Controller").GetComponent<GameController>();
        col = GetComponent<Collider2D>();
        fireTimer = 0f;
        maxHealth = 100f;
        currentHealth = maxHealth;
        onFire = false;
        fire.Stop();
        originalDamageModifier = 1f;
        currentDamageModifier = originalDamageModifier;
        frozenDamageModifier = 3f;
        originalMass = 5f;
        currentMass = originalMass;
        frozenMass = 1f;
        rBody = GetComponent<Rigidbody2D>();
        playerObj = GameObject.FindGameObjectWithTag("Player");
        if(outDir == 0)
        {
            outDirVec = new Vector2(1f, 0f);
        }
        if (outDir == 1)
        {
            outDirVec = new Vector2(-1f, 0f);
        }
        if (outDir == 2)
        {
            outDirVec = new Vector2(0f, 1f);
        }
        if (outDir == 3)
        {
            outDirVec = new Vector2(0f, -1f);
        }
        startPos = transform.position;
        
        
    }

    // Update is called once per frame
    void Update()
    {
        // Positive heat decays at half a unit per second. AddToFireTimer adds 1.5 units per second
        // of calls, so heating every frame nets about +1 per second. For example, with a fireLimit
        // of 3, about three seconds of steady heat ignite the block. A negative timer never decays
        // here.
        if(fireTimer > 0)
        {
            fireTimer -= Time.deltaTime / 2;
            if(fireTimer > fireLimit && !onFire)
            {
                Ignite();
            }
        }

        // Freeze drops fireTimer to -10. Heat raises it again, and the block thaws once the timer
        // passes freezeLimit while still below zero. With a freezeLimit of -5, that takes about 5
        // / 1.5, roughly 3.3 seconds, of heating every frame.
        if(fireTimer < 0 && fireTimer > freezeLimit && frozen)
        {
            Thaw();
        }
        // G and T toggle fire and frost directly, using the same methods as gameplay.
        if (Input.GetKeyDown(KeyCode.G))
        {
            if(!onFire)
            {
                Ignite();
            }
            else
            {
                QuenchFire();
            }
            
        }

        if (Input.GetKeyDown(KeyCode.T))
        {
            if (!frozen)
            {
                Freeze();
            }
            else
            {
                Thaw();
            }

        }

        // While burning, the block loses one point every fireTick seconds, scaled by the modifier,
        // so a frozen burning block loses 3 per tick. Resetting timeIgnited spaces each tick from
        // the previous one.
        if (onFire && Time.time > timeIgnited + fireTick)
        {
            LoseHealth(1f);
            timeIgnited = Time.time;
            
        }

        // Runs every frame, whether the block is dead or alive, grabbed or not.
        CorrectPosition();

        // While dead the flag stays set, so this wait completes only after Replace clears dead,
        // and Replace has already set ready by then.
        if(arrowHit && !dead && Time.time > timeHitByArrow + timeDelay)
        {
            arrowHit = false;
            controller.walls[blockIndex].ready = true;
        }
    }

    /// <summary>
    /// Damage is multiplied by the current modifier before clamping. A 20-point rock hit removes 20
    /// points, or 60 when frozen, so a frozen full block falls in two hits (100, 40, 0) against
    /// five hits normally.
    /// </summary>
    public void LoseHealth(float damage)
    {
        currentHealth -= damage * currentDamageModifier;
        currentHealth = Mathf.Clamp(currentHealth, 0f, maxHealth);
        ratio = currentHealth / maxHealth;
        // The colour blends between two stops: a ratio of 0.75 gives halfway between medHealth and
        // fullHealth, and 0.25 gives halfway between noHealth and medHealth.
        if(ratio >= 0.5f)
        {
            healthImage.color = (Color.Lerp(medHealth, fullHealth, (ratio - 0.5f) * 2f));
        }

        if(ratio < 0.5f)
        {
            healthImage.color = (Color.Lerp(noHealth, medHealth, ratio * 2f));
        }
        
        // Sprites 0, 1 and 2 cover ratios above 2/3, between 1/3 and 2/3, and below 1/3, so a
        // non-empty woodSprites needs three entries. A ratio of exactly 2/3 or 1/3 matches no
        // branch and keeps the current sprite.
        if(woodSprites.Length > 0)
        {
            if (ratio > 2f / 3f)
            {
                rend.sprite = woodSprites[0];
            }
            if (ratio < 2f / 3f && ratio > 1 / 3f)
            {
                rend.sprite = woodSprites[1];
            }
            if (ratio < 1 / 3f)
            {
                rend.sprite = woodSprites[2];
            }
        }

        // Health can reach 0 several times; the sound and the drain only start on the first, while
        // the flag and UI are set each time.
        if(currentHealth <= 0)
        {
            images.SetActive(false);
            repairUI.SetActive(true);
            if(!dead)
            {
                healthBar.deadCount += 1;
                breaks.Play();
            }

            dead = true;
        }
    }

    /// <summary>
    /// Starts the two-second wait that Update uses to mark this wall's controller slot ready.
    /// </summary>
    public void ArrowHit()
    {
        timeHitByArrow = Time.time;
        arrowHit = true;
    }

    /// <summary>
    /// Heals without the damage modifier and redraws colour and sprite like LoseHealth. It does not
    /// clear dead, so a broken block healed here stays broken until Replace runs.
    /// </summary>
    public void GainHealth(float health)
    {
        currentHealth += health;
        currentHealth = Mathf.Clamp(currentHealth, 0f, maxHealth);
        ratio = currentHealth / maxHealth;
        if (ratio >= 0.5f)
        {
            healthImage.color = (Color.Lerp(medHealth, fullHealth, (ratio - 0.5f) * 2f));
        }

        if (ratio < 0.5f)
        {
            healthImage.color = (Color.Lerp(noHealth, medHealth, ratio * 2f));
        }

        if (woodSprites.Length > 0)
        {
            if (ratio > 2f / 3f)
            {
                rend.sprite = woodSprites[0];
            }
            if (ratio < 2f / 3f && ratio > 1 / 3f)
            {
                rend.sprite = woodSprites[1];
            }
            if (ratio < 1 / 3f)
            {
                rend.sprite = woodSprites[2];
            }
        }
    }

    /// <summary>
    /// Setting timeIgnited puts the first burn tick fireTick seconds later; calling this while
    /// already burning restarts that wait.
    /// </summary>
    public void Ignite()
    {
        timeIgnited = Time.time;
        onFire = true;
        fire.Play();
    }

    /// <summary>
    /// Also clears heat, so fireTimer must build up again from zero before Update can reignite the
    /// block.
    /// </summary>
    public void QuenchFire()
    {
        onFire = false;
        fire.Stop();
        fireTimer = 0;
        print("hello");
    }

    /// <summary>
    /// Triples damage taken, cuts mass from 5 to 1 and sets fireTimer to -10, which also wipes any
    /// built-up heat.
    /// </summary>
    public void Freeze()
    {
        frozen = true;
        frozenSprite.enabled = true;
        currentDamageModifier = frozenDamageModifier;
        currentMass = frozenMass;
        rBody.mass = currentMass;
        fireTimer = -10;
    }

    /// <summary>
    /// Restores the normal modifier and mass but leaves fireTimer as it is.
    /// </summary>
    public void Thaw()
    {
        frozen = false;
        frozenSprite.enabled = false;
        currentDamageModifier = originalDamageModifier;
        currentMass = originalMass;
        rBody.mass = currentMass;
    }
    /// <summary>
    /// A click acts only when the player is within 2 units, has no selectedObject and the block
    /// isn't grabbed. A live block is nudged; a dead one gets one repair step.
    /// </summary>
    public void OnMouseDown()
    {
        if((playerObj.transform.position - transform.position).magnitude < 2 && (playerObj.GetComponent<PlayerMovement>().selectedObject == null) && !grabbed)
        {
            if (!dead)
            {
                // Moves the block 0.15 units along outDirVec through the physics body.
                rBody.MovePosition(transform.position + new Vector3(outDirVec.normalized.x * 0.15f, outDirVec.normalized.y * 0.15f, 0));
            }
            if (dead)
            {
                Replace();
            }
        }
    }

    /// <summary>
    /// Holds the block on its axis between its start and one unit away. An ungrabbed block may move
    /// only against outDirVec, and a grabbed one only along it. Crossing the start the other way
    /// snaps the block back and ends the ram or claw; reaching one unit breaks the block.
    /// </summary>
    private void CorrectPosition()
    {
        if (!grabbed)
        {
            // With outDir 1 pointing to -x, x may rise here. Falling below startPos.x clamps the
            // block back, and if a ram is attached, the ram is destroyed and the wall slot is
            // marked ready.
            if (outDir == 1)
            {
                if (transform.position.x < startPos.x)
                {
                    float x = Mathf.Clamp(transform.position.x, startPos.x, Mathf.Infinity);
                    transform.position = new Vector3(x, transform.position.y, transform.position.z);
                    if (savedBatteringRam != null)
                    {
                        Destroy(savedBatteringRam);
                        controller.walls[blockIndex].ready = true;
                    }
                }

                // For example, with startPos.x at 4, x reaching 5 resets the block to (4,
                // startPos.y) and breaks it. Any ram is destroyed, but the slot is not marked
                // ready.
                if (transform.position.x >= startPos.x + 1f)
                {
                    transform.position = new Vector3(startPos.x, startPos.y, transform.position.z);
                    print("yeah");
                    images.SetActive(false);
                    repairUI.SetActive(true);
                    if (!dead)
                    {
                        healthBar.deadCount += 1;
                        breaks.Play();
                    }
                    dead = true;
                    if (savedBatteringRam != null)
                    {
                        Destroy(savedBatteringRam);
                    }
                }
            }

            // Mirrors outDir 1: x may only fall, and the block breaks at startPos.x - 1.
            if (outDir == 0)
            {
                if (transform.position.x > startPos.x)
                {
                    float x = Mathf.Clamp(transform.position.x, Mathf.NegativeInfinity, startPos.x);
                    transform.position = new Vector3(x, transform.position.y, transform.position.z);
                    if (savedBatteringRam != null)
                    {
                        Destroy(savedBatteringRam);
                        controller.walls[blockIndex].ready = true;
                    }
                }

                if (transform.position.x <= startPos.x - 1f)
                {
                    transform.position = new Vector3(startPos.x, startPos.y, transform.position.z);
                    print("yeah");
                    images.SetActive(false);
                    repairUI.SetActive(true);
                    if (!dead)
                    {
                        healthBar.deadCount += 1;
                        breaks.Play();
                    }
                    dead = true;
                    if (savedBatteringRam != null)
                    {
                        Destroy(savedBatteringRam);
                    }
                }
            }

            // Vertical cases reset only y on a break and keep the current x.
            if (outDir == 2)
            {
                if (transform.position.y > startPos.y)
                {
                    print("yeah");
                    float y = Mathf.Clamp(transform.position.y, Mathf.NegativeInfinity, startPos.y);
                    transform.position = new Vector3(transform.position.x, y, transform.position.z);
                    if (savedBatteringRam != null)
                    {
                        Destroy(savedBatteringRam);
                        controller.walls[blockIndex].ready = true;
                    }
                }

                // The sound plays even if the block is already dead.
                if (transform.position.y <= startPos.y - 1f)
                {
                    transform.position = new Vector3(transform.position.x, startPos.y, transform.position.z);
                    print("yeah");
                    images.SetActive(false);
                    repairUI.SetActive(true);
                    if (!dead)
                    {
                        healthBar.deadCount += 1;
                    }
                    dead = true;
                    breaks.Play();
                    if (savedBatteringRam != null)
                    {
                        Destroy(savedBatteringRam);
                    }
                }
            }

            // x3: Here y may only rise; as with outDir 2, the break sound plays every time this
            // limit is reached.
            if (outDir == 3)
            {
                if (transform.position.y < startPos.y)
                {
                    print("yeah");
                    float y = Mathf.Clamp(transform.position.y, startPos.y, Mathf.Infinity);
                    transform.position = new Vector3(transform.position.x, y, transform.position.z);
                    if (savedBatteringRam != null)
                    {
                        Destroy(savedBatteringRam);
                        controller.walls[blockIndex].ready = true;
                    }
                }

                if (transform.position.y >= startPos.y + 1f)
                {
                    transform.position = new Vector3(transform.position.x, startPos.y, transform.position.z);
                    print("yeah");
                    images.SetActive(false);
                    repairUI.SetActive(true);
                    if (!dead)
                    {
                        healthBar.deadCount += 1;
                    }
                    dead = true;
                    breaks.Play();
                    if (savedBatteringRam != null)
                    {
                        Destroy(savedBatteringRam);
                    }
                }
            }
        }

        // The grabbed rules are reversed: the block may move along outDirVec and breaks one unit
        // out. Coming back past the start makes the body kinematic. If a claw is attached, it is
        // destroyed, the player's grab is released and grabbed is cleared, so the ungrabbed rules
        // apply from the next frame.
        if(grabbed)
        {
            if (outDir == 1)
            {
                if (transform.position.x > startPos.x)
                {
                    print(transform.position.x + " " + startPos.x);
                    float x = Mathf.Clamp(transform.position.x, Mathf.NegativeInfinity, startPos.x);
                    transform.position = new Vector3(x, transform.position.y, transform.position.z);
                    // Kinematic stops physics from moving the block once it is back at its start.
                    rBody.isKinematic = true;
                    if (savedClaw != null)
                    {
                        Destroy(savedClaw);
                        playerObj.GetComponent<PlayerMovement>().ReleaseGrabbedBlock();
                        grabbed = false;
                        controller.walls[blockIndex].ready = true;
                        print(1);
                    }
                }

                // A break while grabbed also releases the claw but does not mark the wall slot
                // ready; Replace does that.
                if (transform.position.x <= startPos.x - 1f)
                {
                    transform.position = new Vector3(startPos.x, startPos.y, transform.position.z);
                    images.SetActive(false);
                    repairUI.SetActive(true);
                    if (!dead)
                    {
                        healthBar.deadCount += 1;
                        breaks.Play();
                    }
                    dead = true;
                    rBody.isKinematic = true;
                    if (savedClaw != null)
                    {
                        Destroy(savedClaw);
                        playerObj.GetComponent<PlayerMovement>().ReleaseGrabbedBlock();
                        grabbed = false;
                        
                    }
                }
            }
            if (outDir == 0)
            {
                if (transform.position.x < startPos.x)
                {
                    float x = Mathf.Clamp(transform.position.x, startPos.x, Mathf.Infinity);
                    transform.position = new Vector3(x, transform.position.y, transform.position.z);
                    rBody.isKinematic = true;
                    if (savedClaw != null)
                    {
                        controller.walls[blockIndex].ready = true;
                        print("yeah?");
                        Destroy(savedClaw);
                        playerObj.GetComponent<PlayerMovement>().ReleaseGrabbedBlock();
                        grabbed = false;
                    }
                }

                if (transform.position.x >= startPos.x + 1f)
                {
                    transform.position = new Vector3(startPos.x, startPos.y, transform.position.z);
                    images.SetActive(false);
                    repairUI.SetActive(true);
                    if (!dead)
                    {
                        healthBar.deadCount++;
                        print("broken");
                        breaks.Play();
                    }
                    dead = true;
                    rBody.isKinematic = true;
                    if (savedClaw != null)
                    {
                        Destroy(savedClaw);
                        playerObj.GetComponent<PlayerMovement>().ReleaseGrabbedBlock();
                        grabbed = false;

                    }
                }
            }

            if (outDir == 2)
            {
                if (transform.position.y < startPos.y)
                {
                    float y = Mathf.Clamp(transform.position.y, startPos.y, Mathf.Infinity);
                    transform.position = new Vector3(transform.position.x, y, transform.position.z);
                    rBody.isKinematic = true;
                    if (savedClaw != null)
                    {

                        // In the vertical cases, the claw is told to stop pulling before it is
                        // destroyed.
                        savedClaw.GetComponent<Claw>().StopPulling();
                        Destroy(savedClaw);
                        playerObj.GetComponent<PlayerMovement>().ReleaseGrabbedBlock();
                        // The body ends with x position and rotation frozen and y left free.
                        rBody.constraints = RigidbodyConstraints2D.FreezePositionY;
                        rBody.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
                        grabbed = false;
                        controller.walls[blockIndex].ready = true;
                    }
                }

                if (transform.position.y >= startPos.y + 1f)
                {
                    transform.position = new Vector3(transform.position.x, startPos.y, transform.position.z);
                    images.SetActive(false);
                    repairUI.SetActive(true);
                    if (!dead)
                    {
                        healthBar.deadCount += 1;
                    }
                    dead = true;
                    breaks.Play();
                    rBody.isKinematic = true;
                    if (savedClaw != null)
                    {
                        Destroy(savedClaw);
                        playerObj.GetComponent<PlayerMovement>().ReleaseGrabbedBlock();
                        grabbed = false;
                    }
                }
            }

            if (outDir == 3)
            {
                if (transform.position.y > startPos.y)
                {
                    float y = Mathf.Clamp(transform.position.y, Mathf.NegativeInfinity, startPos.y);
                    transform.position = new Vector3(transform.position.x, y, transform.position.z);
                    rBody.isKinematic = true;
                    if (savedClaw != null)
                    {
                        savedClaw.GetComponent<Claw>().StopPulling();
                        Destroy(savedClaw);
                        playerObj.GetComponent<PlayerMovement>().ReleaseGrabbedBlock();
                        rBody.constraints = RigidbodyConstraints2D.FreezePositionY;
                        rBody.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
                        grabbed = false;
                        controller.walls[blockIndex].ready = true;
                    }
                }

                // Mirrors outDir 2 downward; the break sound also plays every time here.
                if (transform.position.y <= startPos.y - 1f)
                {
                    transform.position = new Vector3(transform.position.x, startPos.y, transform.position.z);
                    rBody.isKinematic = true;
                    images.SetActive(false);
                    repairUI.SetActive(true);
                    if (!dead)
                    {
                        healthBar.deadCount += 1;
                    }
                    dead = true;
                    breaks.Play();
                    if (savedClaw != null)
                    {
                        Destroy(savedClaw);
                        playerObj.GetComponent<PlayerMovement>().ReleaseGrabbedBlock();
                        grabbed = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Requires a ShakeableTransform on images; each call adds a stress of 1.
    /// </summary>
    public void Shake()
    {
        images.GetComponent<ShakeableTransform>().InduceStress(1f);
    }

    /// <summary>
    /// Each call adds 1.5 times this frame's deltaTime, so the heating rate per second holds only
    /// if the call is made once per frame.
    /// </summary>
    public void AddToFireTimer()
    {
        fireTimer += Time.deltaTime * 1.5f;
    }

    /// <summary>
    /// Each call adds 0.4 to the repair bar, so the third click fills it (0.4, then 0.8, then at
    /// least 1). Only then is the block rebuilt.
    /// </summary>
    public void Replace()
    {
        blueBar.fillAmount += 0.4f;

        if (blueBar.fillAmount >= 1f)
        {
            blueBar.fillAmount = 0;
            images.SetActive(true);
            repairUI.SetActive(false);
            dead = false;
            // Zeroing health first lets GainHealth(maxHealth) land exactly on 100 and redraw the
            // full colour and the first wood sprite.
            currentHealth = 0f;
            GainHealth(maxHealth);
            fire.Stop();
            fireTimer = 0;
            onFire = false;
            // The repaired block is left kinematic, so physics does not move it.
            rBody.isKinematic = true;
            // Undoes the single deadCount increment made when the block broke.
            healthBar.deadCount--;
            controller.walls[blockIndex].ready = true;

            // QuenchFire repeats the fire reset above, and Thaw restores normal damage and mass.
            QuenchFire();
            Thaw();
        }
    }

    
}
