/*
 * Runs the menus, the score readout and the attacker spawner. Start copies the inspector's
 * parallel arrays into one wallTrack per wall slot and gives each block its slot index. After
 * StartGame, Update calls DoStuff each frame. DoStuff rolls for every ready slot, launches arrows
 * at vertical slots or rams and claws at horizontal ones, and then marks the slot not ready. When
 * the health bar reaches 0 the credits show and spawning stops, while Q spawns a fixed test wave
 * at any time.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{

    public Text text;
    /// <summary>
    /// Found by the HealthBar tag in Start; its health drives both the score freeze and the
    /// game-over check.
    /// </summary>
    HealthBar healthBar;

    //References to Objects
    public GameObject batteringRam;
    public GameObject claw;
    public GameObject iceArrow;
    public GameObject fireArrow;
    public GameObject arrow;

    //Menu Screens
    public GameObject TitleScreen;
    public GameObject ControlsScreen;
    public GameObject CreditsScreen;

    //Wall-related stuff
    public wallTrack[] walls;
    /// <summary>
    /// Parallel arrays indexed by slot. horizontals, lefts, rights, ups, downs and blocks must each
    /// be at least as long as wallPositions, or Start throws IndexOutOfRangeException.
    /// </summary>
    public Vector2[] wallPositions;
    public bool[] horizontals;
    public bool[] lefts;
    public bool[] rights;
    public bool[] ups;
    public bool[] downs;
    public WallHealth[] blocks;

    /// <summary>
    /// Per-slot spawn data. ready is set true in Start, and again by the slot's block once its
    /// attacker is gone or it is repaired.
    /// </summary>
    public struct wallTrack
    {
        public bool horizontal;
        public bool left;
        public bool right;
        public bool up;
        public bool down;
        public bool ready;
        public Vector2 pos;
    }


    float timetest;
    float timeDelay;
    float timeGameStart;
    bool gameStart;

    // Start is called before the first frame update
    void Start()
    {
        healthBar = GameObject.FindGameObjectWithTag("HealthBar").GetComponent<HealthBar>();

        TitleScreen.SetActive(true);
        gameStart = false;
        timeDelay = 2f;
        // Rebuilt from the arrays, so anything walls held in the inspector is replaced.
        walls = new wallTrack[wallPositions.Length];
        for (int i = 0; i < wallPositions.Length; i++)
        {
            walls[i].ready = true;
            walls[i].pos = wallPositions[i];
            walls[i].horizontal = horizontals[i];
            walls[i].left = lefts[i];
            walls[i].right = rights[i];
            walls[i].up = ups[i];
            walls[i].down = downs[i];
            // Ties each slot's block to its position in walls.
            blocks[i].blockIndex = i;
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Score is elapsed seconds times two, e.g. 12.7 s shows 25. Before StartGame,
        // timeGameStart is 0, so it counts from scene load. It stops once the castle has fallen.
        if (healthBar.health > 0)
        {
            text.text = "" + (int)((Time.time - timeGameStart) * 2f);
        }

        // Escape only swaps screens; gameStart is untouched, so spawning continues behind the
        // controls screen.
        if( Input.GetKeyDown(KeyCode.Escape))
        {
            ShowControls();
            print("hwat");
        }

        if (Input.GetKeyDown(KeyCode.Q))
        {
            // Test wave: rams from both sides at y ±1.5, claws at y ±2.5, and a rising fire arrow
            // and a falling ice arrow at x 3.5.
            LaunchRam(true, 1.5f);
            LaunchRam(false, -1.5f);
            LaunchClaw(true, 2.5f);
            LaunchClaw(false, -2.5f);
            LaunchFireArrow(true, 3.5f);
            LaunchIceArrow(false, 3.5f);
        }

        if (gameStart)
        {
            DoStuff();
        }

        // Runs every frame once health is 0, so the credits screen stays on and DoStuff no longer
        // runs.
        if (healthBar.health <= 0)
        {
            ShowCredits();
            gameStart = false;
        }
    }


    //Launches Arrow
    void LaunchArrow(bool up, float xPos)
    {
        // When up is true the arrow starts at y = -15, rotated 90 degrees, and flies upward;
        // otherwise it starts at y = 15 and flies down. The prefab must carry a Rock component,
        // which receives the travel direction.
        if (up)
        {
            GameObject ArrowObj = Instantiate(arrow, new Vector3(xPos, -15, 0), Quaternion.Euler(0, 0, 90));
            ArrowObj.GetComponent<Rock>().direction1 = new Vector2(0, 1);
        }
        if (!up)
        {
            GameObject ArrowObj = Instantiate(arrow, new Vector3(xPos, 15, 0), Quaternion.Euler(0, 0, -90));
            ArrowObj.GetComponent<Rock>().direction1 = new Vector2(0, -1);
        }
    }

    void LaunchIceArrow(bool up, float xPos)
    {
        if (up)
        {
            GameObject ArrowObj = Instantiate(iceArrow, new Vector3(xPos, -15, 0), Quaternion.Euler(0, 0, 90));
            ArrowObj.GetComponent<Rock>().direction1 = new Vector2(0, 1);
        }
        if (!up)
        {
            GameObject ArrowObj = Instantiate(iceArrow, new Vector3(xPos, 15, 0), Quaternion.Euler(0, 0, -90));
            ArrowObj.GetComponent<Rock>().direction1 = new Vector2(0, -1);
        }

    }

    void LaunchFireArrow(bool up, float xPos)
    {
        if (up)
        {
            GameObject ArrowObj = Instantiate(fireArrow, new Vector3(xPos, -15, 0), Quaternion.Euler(0, 0, 90));
            ArrowObj.GetComponent<Rock>().direction1 = new Vector2(0, 1);
        }
        if (!up)
        {
            GameObject ArrowObj = Instantiate(fireArrow, new Vector3(xPos, 15, 0), Quaternion.Euler(0, 0, -90));
            ArrowObj.GetComponent<Rock>().direction1 = new Vector2(0, -1);
        }
    }

    /// <summary>
    /// When left is true the ram spawns at x = 15 heading in -x, coming from the right, with its
    /// sprite flipped; otherwise it spawns at x = -15 heading in +x.
    /// </summary>
    void LaunchRam(bool left, float yPos)
    {
        if (left)
        {
            GameObject RamObj = Instantiate(batteringRam, new Vector3(15, yPos, 0), Quaternion.Euler(0, 0, 0));
            RamObj.GetComponent<BatteringRam>().direction = new Vector2(-1, 0);
            RamObj.GetComponent<SpriteRenderer>().flipX = true;
        }
        if (!left)
        {
            GameObject RamObj = Instantiate(batteringRam, new Vector3(-15, yPos, 0), Quaternion.Euler(0, 0, 0));
            RamObj.GetComponent<BatteringRam>().direction = new Vector2(1, 0);
            RamObj.GetComponent<SpriteRenderer>().flipX = false;
        }
    }

    /// <summary>
    /// Claws start further out, at x = ±20, and the left one is turned 180 degrees to face its -x
    /// launch direction.
    /// </summary>
    void LaunchClaw(bool left, float yPos)
    {
        if (left)
        {
            GameObject ClawObj = Instantiate(claw, new Vector3(20, yPos, 0), Quaternion.Euler(0, 0, 180));
            ClawObj.GetComponent<Claw>().launchDir = new Vector2(-1, 0);
        }
        if (!left)
        {
            GameObject ClawObj = Instantiate(claw, new Vector3(-20, yPos, 0), Quaternion.Euler(0, 0, 0));
            ClawObj.GetComponent<Claw>().launchDir = new Vector2(1, 0);
        }
    }

    //Launches an object from a point in the game space
    void DoStuff()
    {
        float time1 = Time.time - timeGameStart + 10;
        float timeFinish = 50000;
        float randomNumber;

        // Per-frame spawn chance for each side of a ready slot is elapsed time plus 10, over
        // 50000. E.g. 90 s in, (90 + 10) / 50000 = 0.002, about 0.12 expected spawns per second
        // per side at 60 fps. The +10 makes the chance nonzero from the first frame, and it
        // reaches the clamp of 1 only after 49990 s.
        float randomCheck = time1 / timeFinish;

        randomCheck = Mathf.Clamp(randomCheck, 0, 1);
        for (int i = 0; i < walls.Length; i++)
        {
            // These slot indices never spawn anything.
            if (i == 0 || i == 13 || i == 14 || i == 27 || i == 28 || i == 33 || i == 39)
                continue;

            if (walls[i].ready)
            {
                if (walls[i].horizontal == false)
                {

                    if (walls[i].up)
                    {
                        // Up and down roll independently inside the same ready check, so a slot
                        // with both flags can launch twice in one frame.
                        if (Random.Range(0, 1f) < randomCheck)
                        {
                            randomNumber = Random.Range(0, 1f);
                            // Roughly 80% plain arrows, 10% ice and 10% fire.
                            if (randomNumber < .8f)
                            {
                                LaunchArrow(true, walls[i].pos.x);
                            }
                            if (randomNumber > .8f && randomNumber < .9f)
                            {
                                LaunchIceArrow(true, walls[i].pos.x);
                            }
                            if (randomNumber > .9f && randomNumber < 1f)
                            {
                                LaunchFireArrow(true, walls[i].pos.x);
                            }
                            walls[i].ready = false;
                            
                        }
                    }

                    if (walls[i].down )
                    {
                        if (Random.Range(0, 1f) < randomCheck)
                        {
                            randomNumber = Random.Range(0, 1f);
                            if (randomNumber < .8f)
                            {
                                LaunchArrow(false, walls[i].pos.x);
                            }
                            if (randomNumber > .8f && randomNumber < .9f)
                            {
                                LaunchIceArrow(false, walls[i].pos.x);
                            }
                            if (randomNumber > .9f && randomNumber < 1f)
                            {
                                LaunchFireArrow(false, walls[i].pos.x);
                            }
                            walls[i].ready = false;
                        }
                    }


                }


                if (walls[i].horizontal == true)
                {

                    if (walls[i].left)
                    {
                        if (Random.Range(0, 1f) < randomCheck)
                        {
                            randomNumber = Random.Range(0, 1f);

                            // Claw and ram are each picked about half the time.
                            if (randomNumber > .5f)
                            {
                                LaunchClaw(true, walls[i].pos.y);
                            }
                            if (randomNumber < .5f)
                            {
       
                                LaunchRam(true, walls[i].pos.y);
                            }
                            walls[i].ready = false;
                        }
                    }

                    if (walls[i].right)
                    {
                        if (Random.Range(0, 1f) < randomCheck)
                        {
                            randomNumber = Random.Range(0, 1f);
                            if (randomNumber > .5f)
                            {
                                LaunchClaw(false, walls[i].pos.y);
                            }
                            if (randomNumber < .5f)
                            {
                                LaunchRam(false, walls[i].pos.y);
                            }
                            walls[i].ready = false;
                        }
                    }
                }

            }
        }
    }

    /// <summary>
    /// Resetting timeGameStart restarts both the score and the spawn-chance ramp in DoStuff from
    /// zero elapsed time.
    /// </summary>
    public void StartGame()
    {
        gameStart = true;
        timeGameStart = Time.time;
        TitleScreen.SetActive(false);
        CreditsScreen.SetActive(false);
        ControlsScreen.SetActive(false);
    }

    /// <summary>
    /// ShowControls, Back and ShowCredits each leave exactly one of the three screens active.
    /// </summary>
    public void ShowControls()
    {
        TitleScreen.SetActive(false);
        CreditsScreen.SetActive(false);
        ControlsScreen.SetActive(true);
    }

    public void Back()
    {
        TitleScreen.SetActive(true);
        CreditsScreen.SetActive(false);
        ControlsScreen.SetActive(false);
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void ShowCredits()
    {
        TitleScreen.SetActive(false);
        CreditsScreen.SetActive(true);
        ControlsScreen.SetActive(false);
    }
}
