/*
 * Builds the game's scene in code and returns a Scene whose fields give the host direct handles to
 * the pieces it reads. Build makes the GameController first and fills its per-block arrays in the
 * same loop that makes the forty wall blocks. It then adds the camera, the screen objects, the
 * inactive prefabs, the player, the tools, and the wood pile, water tub and firepit. The player
 * must exist before the bucket, which borrows one of its sprites. Make, Body and Box give every
 * object its name, tag, parent, position, rigidbody and collider in the same way.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds the game's scene in code, wired as the editor's scene would be (tags,
/// layers, inspector fields, prefabs), and returns what it made. Every rule stays in src/.
/// </summary>
public class Scene
{
    /// <summary>
    /// Walls sit on this layer; the ram's detectLayer and the player's blocks mask select it as 1
    /// &lt;&lt; 8 = 256.
    /// </summary>
    public const int WallLayer = 8;

    public GameObject mainCamera;
    public GameController controller;
    public SetTime setTime;
    public ExitGame exitGame;
    public Text score;
    public HealthBar healthBar;
    public GameObject titleScreen;
    public GameObject controlsScreen;
    public GameObject creditsScreen;
    public Text startLabel;
    /// <summary>
    /// Same array the controller holds, so both see the blocks Build makes.
    /// </summary>
    public WallHealth[] blocks;
    public PlayerMovement player;
    public GameObject playerHurtbox;
    public GameObject playerHitbox;
    public Plunger plunger;
    public Broom broom;
    public Torch torch;
    public Bucket bucket;
    public GameObject shameWood;
    public GameObject woodPile;
    public GameObject waterTub;
    public GameObject firepit;

    // The blocks that show their repair bar, as the screen would.
    public int Broken()
    {
        // Counts blocks whose repairUI is active; Block creates it inactive, so a new scene gives
        // 0.
        return System.Array.FindAll(blocks, block => block.repairUI.activeSelf).Length;
    }

    public static Scene Build()
    {
        Scene scene = new Scene();
        // Made first so the wall loop below can fill its arrays; SetTime and ExitGame are later
        // added to this same object.
        GameController controller = Make("Controller", "Controller", new Vector3(0, 0, 0), null).AddComponent<GameController>();
        scene.controller = controller;

        // The castle: top wall 0-13, bottom wall 14-27, left wall 28-33, right wall 34-39. Wood on the right half of
        // the top and bottom walls.
        scene.blocks = new WallHealth[40];
        // Shared by reference before the loop fills it, so the controller sees each block as soon
        // as it is made.
        controller.blocks = scene.blocks;
        // Parallel arrays: entry i of each describes block i.
        controller.wallPositions = new Vector2[40];
        controller.horizontals = new bool[40];
        controller.lefts = new bool[40];
        controller.rights = new bool[40];
        controller.ups = new bool[40];
        controller.downs = new bool[40];
        for (int i = 0; i < 40; i++)
        {
            // Index ranges pick the wall; any i from 34 to 39 has all three false and is on the
            // right wall.
            bool top = i < 14, bottom = i >= 14 && i < 28, left = i >= 28 && i < 34;
            // Top and bottom walls step x by 1 from -6.5; the side walls step y by 1 from -2.5.
            // For i = 20: bottom, x = -6.5 + 6 = -0.5, y = -3.5. For i = 37: right, x = 6.5, y =
            // -2.5 + 3 = 0.5.
            Vector2 position = top || bottom ? new Vector2(-6.5f + i % 14, top ? 3.5f : -3.5f) : new Vector2(left ? -6.5f : 6.5f, -2.5f + (i - 28) % 6);
            // Top 2, bottom 3, left 1, right 0.
            int outDir = top ? 2 : bottom ? 3 : left ? 1 : 0;
            // Wood where x > 0 on the top or bottom wall: i = 7 gives x = 0.5 and wood, i = 6
            // gives -0.5 and stone, so blocks 7-13 and 21-27 are wood.
            scene.blocks[i] = Block(i, position, outDir, (top || bottom) && position.x > 0);
            controller.wallPositions[i] = position;
            // horizontals is true for the left and right walls. Of downs, ups, rights and lefts,
            // each block gets exactly one, for top, bottom, left and right in turn.
            controller.horizontals[i] = !top && !bottom;
            controller.downs[i] = top;
            controller.ups[i] = bottom;
            controller.rights[i] = left;
            controller.lefts[i] = !top && !bottom && !left;
        }

        // Tagged MainCamera, which Camera.main looks up; the Engine maps the mouse through it.
        scene.mainCamera = Make("Main Camera", "MainCamera", new Vector3(0, 0, -10), null);
        scene.mainCamera.AddComponent<Camera>();
        scene.mainCamera.AddComponent<ShakeableTransform>();

        // The screen, far from the castle so that its colliders never meet the game's.
        scene.setTime = controller.gameObject.AddComponent<SetTime>();
        scene.setTime.timeSet = 1;
        scene.exitGame = controller.gameObject.AddComponent<ExitGame>();
        scene.score = Make("Score", "Untagged", new Vector3(0, 110, 0), null).AddComponent<Text>();
        controller.text = scene.score;
        GameObject bar = Make("HealthBar", "HealthBar", new Vector3(0, 105, 0), null);
        scene.healthBar = bar.AddComponent<HealthBar>();
        scene.healthBar.redBar = Make("Red", "Untagged", new Vector3(0, 105, 0), bar.transform).AddComponent<Image>();
        scene.healthBar.blackBar = Make("Black", "Untagged", new Vector3(0, 105, 0), bar.transform).AddComponent<Image>();
        scene.healthBar.lerpSpeed = 2;
        scene.titleScreen = Make("TitleScreen", "Untagged", new Vector3(0, 100, 0), null);
        scene.controlsScreen = Make("ControlsScreen", "Untagged", new Vector3(0, 100, 0), null);
        scene.creditsScreen = Make("CreditsScreen", "Untagged", new Vector3(0, 100, 0), null);
        // Only the title starts active; Program stops its loop once the credits screen shows.
        scene.controlsScreen.SetActive(false);
        scene.creditsScreen.SetActive(false);
        controller.TitleScreen = scene.titleScreen;
        controller.ControlsScreen = scene.controlsScreen;
        controller.CreditsScreen = scene.creditsScreen;
        // A child of the title, so hiding the title hides the button; its 3 by 1 box is what the
        // mouse hit test finds.
        GameObject start = Make("Start", "Untagged", new Vector3(0, 100, 0), scene.titleScreen.transform);
        scene.startLabel = start.AddComponent<Text>();
        scene.startLabel.text = "Start";
        start.AddComponent<MouseHover>();
        Box(start, 3, 1, false);

        // Prefabs, kept inactive.
        controller.arrow = Arrow(false, false);
        controller.iceArrow = Arrow(true, false);
        controller.fireArrow = Arrow(false, true);
        // Solid box of 1 by 0.8 with mass 1; like every Prefab, it starts inactive.
        GameObject ram = Prefab("BatteringRam", 1, 0.8f, false, 1);
        BatteringRam rammer = ram.AddComponent<BatteringRam>();
        ram.AddComponent<SpriteRenderer>();
        rammer.bash1 = ram.AddComponent<AudioSource>();
        rammer.kickbackStrength = 5;
        rammer.attackStrength = 20;
        rammer.kickbackTime = 0.4f;
        rammer.detectDistance = 2;
        rammer.detectLayer = 1 << WallLayer;
        rammer.accel = 5;
        rammer.maxSpeedWalk = 2;
        rammer.maxSpeedAttack = 5;
        rammer.pauseTime = 0.5f;
        controller.batteringRam = ram;
        GameObject claw = Prefab("Claw", 0.5f, 0.5f, false, 1);
        claw.AddComponent<Claw>().launchSpeed = 5;
        // Fetched again because the AddComponent result was used inline above.
        claw.GetComponent<Claw>().pullSpeed = 0.005f;
        controller.claw = claw;
        // A trigger with near-zero mass, unlike the solid arrow, ram and claw.
        GameObject wood = Prefab("Wood", 0.4f, 0.4f, true, 0.0001f);
        wood.AddComponent<WoodPiece>();

        // The player.
        GameObject playerObj = Make("Player", "Player", new Vector3(0, 0, 0), null);
        Body(playerObj, false, 1);
        Box(playerObj, 0.8f, 0.8f, false);
        playerObj.AddComponent<SpriteRenderer>();
        playerObj.AddComponent<Animator>();
        playerObj.AddComponent<Player>();
        PlayerMovement player = playerObj.AddComponent<PlayerMovement>();
        scene.player = player;
        player.accel = 2.5f;
        player.maxSpeed = 4;
        player.deccel = 0.5f;
        player.animSpeedConst = 0.25f;
        player.attackTime = 1;
        player.pauseTime = 0.3f;
        player.deathTime = 2;
        player.blocks = 1 << WallLayer;
        // The spawn point sits at the origin, where the player starts.
        player.spawnPoint = Make("SpawnPoint", "Untagged", new Vector3(0, 0, 0), null).transform;
        player.Wood = wood;
        // Nine empty sprites; the bucket lying in the castle takes index 7.
        player.bucketSprites = new Sprite[9];
        for (int i = 0; i < 9; i++)
        {
            player.bucketSprites[i] = new Sprite();
        }
        // Chained assignment: plunger, broom and bucket share one array per direction, so editing
        // one entry changes it for all three fields.
        player.plungerPositionsLeft = player.broomPositionsLeft = player.bucketPositionsLeft = Stab(new Vector3(-.25f, -.294f, 0), new Vector3(-1, 0, 0));
        player.plungerPositionsRight = player.broomPositionsRight = player.bucketPositionsRight = Stab(new Vector3(.25f, -.294f, 0), new Vector3(1, 0, 0));
        player.plungerPositionsUp = player.broomPositionsUp = player.bucketPositionsUp = Stab(new Vector3(.27f, .39f, 0), new Vector3(0, 1, 0));
        player.plungerPositionsDown = player.broomPositionsDown = player.bucketPositionsDown = Stab(new Vector3(-.27f, -.39f, 0), new Vector3(0, -1, 0));
        // Hurtbox and hitbox are same-size trigger children that point back at the player object.
        scene.playerHurtbox = Make("Hurtbox", "PlayerHurtbox", new Vector3(0, 0, 0), playerObj.transform);
        Box(scene.playerHurtbox, 0.8f, 0.8f, true);
        scene.playerHurtbox.AddComponent<Hurtbox>().character = playerObj;
        scene.playerHitbox = Make("Hitbox", "Untagged", new Vector3(0, 0, 0), playerObj.transform);
        Box(scene.playerHitbox, 0.8f, 0.8f, true);
        scene.playerHitbox.AddComponent<Hitbox>().character = playerObj;

        // The tools lying inside the castle.
        scene.plunger = Tool<Plunger>("Plunger", new Vector3(-3, 1.5f, 0));
        scene.plunger.CollisionBox = Child(scene.plunger.gameObject);
        scene.broom = Tool<Broom>("Broom", new Vector3(-1.5f, 1.5f, 0));
        scene.broom.CollisionBox = Child(scene.broom.gameObject);
        scene.torch = Tool<Torch>("Torch", new Vector3(1.5f, 1.5f, 0));
        scene.torch.CollisionBox = Child(scene.torch.gameObject);
        // Fire and its 1.2 trigger range are children of the torch, so Engine.Clone and removal
        // take them along with it.
        scene.torch.fire = Make("Fire", "Untagged", new Vector3(1.5f, 1.5f, 0), scene.torch.transform).AddComponent<ParticleSystem>();
        GameObject range = Make("Firerange", "Untagged", new Vector3(1.5f, 1.5f, 0), scene.torch.transform);
        Box(range, 1.2f, 1.2f, true);
        scene.torch.firerange = range.AddComponent<Firerange>();
        scene.bucket = Tool<Bucket>("Bucket", new Vector3(3, 1.5f, 0));
        scene.bucket.CollisionBox = Child(scene.bucket.gameObject);
        // Needs the player's sprites, which is why the player is built first.
        scene.bucket.gameObject.AddComponent<SpriteRenderer>().sprite = player.bucketSprites[7];
        scene.bucket.waterHitbox = Make("WaterHitbox", "Untagged", new Vector3(3, 1.5f, 0), scene.bucket.transform);
        // The water trigger starts with its collider disabled.
        Box(scene.bucket.waterHitbox, 1.5f, 1.5f, true).enabled = false;
        scene.bucket.waterHitbox.AddComponent<WaterHitbox>();
        player.plunger = scene.plunger.transform;
        player.broom = scene.broom.transform;
        player.torch = scene.torch.transform;
        player.bucket = scene.bucket.transform;

        // The wood bundle, the wood pile, the water tub and the firepit.
        scene.shameWood = Make("ShameWood", "Untagged", new Vector3(0, 0, 0), null);
        player.shameWood = scene.shameWood;
        player.permanentWood = Make("PermanentWood", "Untagged", new Vector3(0, 0, 0), scene.shameWood.transform).transform;
        player.permanentWood.gameObject.AddComponent<PermanentWood>();
        scene.shameWood.SetActive(false);
        // Stations at y = -1.5 and x = -4, 0 and 4, each a 1 by 1 trigger tagged with its name.
        scene.woodPile = Make("WoodPile", "WoodPile", new Vector3(-4, -1.5f, 0), null);
        Box(scene.woodPile, 1, 1, true);
        scene.waterTub = Make("WaterTub", "WaterTub", new Vector3(0, -1.5f, 0), null);
        Box(scene.waterTub, 1, 1, true);
        scene.firepit = Make("Firepit", "Firepit", new Vector3(4, -1.5f, 0), null);
        Box(scene.firepit, 1, 1, true);
        return scene;
    }

    /// <summary>
    /// Wall blocks are kinematic with mass 5, tagged Wall and on WallLayer; every child sits at the
    /// block's position.
    /// </summary>
    static WallHealth Block(int index, Vector2 position, int outDir, bool wood)
    {
        GameObject block = Make("Block " + index, "Wall", position, null);
        block.layer = WallLayer;
        Body(block, true, 5);
        Box(block, 1, 1, false);
        block.AddComponent<AudioSource>();
        block.AddComponent<StoneOrWood>().wood = wood;
        WallHealth wall = block.AddComponent<WallHealth>();
        wall.outDir = outDir;
        // Wood blocks get three sprites, stone blocks an empty array.
        wall.woodSprites = wood ? new Sprite[] { new Sprite(), new Sprite(), new Sprite() } : new Sprite[0];
        wall.fullHealth = new Color(0, 1, 0, 1);
        wall.medHealth = new Color(1, 1, 0, 1);
        wall.noHealth = new Color(1, 0, 0, 1);
        wall.fireTick = 0.5f;
        wall.fireLimit = 1;
        wall.freezeLimit = -5;
        // The shake goes on this child, so ShakeableTransform moves the images and not the block's
        // collider.
        wall.images = Make("Images", "Untagged", position, block.transform);
        wall.rend = wall.images.AddComponent<SpriteRenderer>();
        wall.rend.sprite = new Sprite();
        wall.healthImage = wall.images.AddComponent<Image>();
        wall.healthImage.color = wall.fullHealth;
        wall.images.AddComponent<ShakeableTransform>();
        wall.repairUI = Make("RepairUI", "Untagged", position, block.transform);
        wall.blueBar = wall.repairUI.AddComponent<Image>();
        wall.repairUI.SetActive(false);
        wall.frozenSprite = Make("Frozen", "Untagged", position, block.transform).AddComponent<SpriteRenderer>();
        wall.frozenSprite.enabled = false;
        wall.fire = Make("Fire", "Untagged", position, block.transform).AddComponent<ParticleSystem>();
        return wall;
    }

    static GameObject Arrow(bool ice, bool fire)
    {
        // Ice wins the name if both flags are set; Build never sets both.
        GameObject arrow = Prefab(ice ? "IceArrow" : fire ? "FireArrow" : "Arrow", 0.3f, 0.3f, false, 1);
        Rock rock = arrow.AddComponent<Rock>();
        rock.arrow = arrow.AddComponent<AudioSource>();
        rock.speed = 10;
        rock.ice = ice;
        rock.fire = fire;
        return arrow;
    }

    /// <summary>
    /// Inactive, so Engine.Live skips it and it never runs; Engine.Clone makes active copies.
    /// </summary>
    static GameObject Prefab(string name, float width, float height, bool trigger, float mass)
    {
        GameObject prefab = Make(name, "Untagged", new Vector3(0, 0, 0), null);
        Body(prefab, false, mass);
        Box(prefab, width, height, trigger);
        prefab.SetActive(false);
        return prefab;
    }

    // A tool: its body and box, the script, and a larger pickup trigger tagged with its name.
    static T Tool<T>(string tag, Vector3 position) where T : Component
    {
        // The tool itself is untagged. Its pickup child carries the tag (Plunger on PlungerPickup,
        // for example), with a 1 by 1 trigger larger than the 0.6 body.
        GameObject tool = Make(tag, "Untagged", position, null);
        Body(tool, false, 0.0001f);
        Box(tool, 0.6f, 0.6f, false);
        Box(Make(tag + "Pickup", tag, position, tool.transform), 1, 1, true);
        return tool.AddComponent<T>();
    }

    // The tool's solid CollisionBox.
    static GameObject Child(GameObject tool)
    {
        // Placed at the tool's current position and parented to it.
        GameObject box = Make("CollisionBox", "Untagged", tool.transform.position, tool.transform);
        Box(box, 0.6f, 0.6f, false);
        return box;
    }

    // Eight stab positions: out from start along direction and back.
    static Vector3[] Stab(Vector3 start, Vector3 direction)
    {
        // Out to 0.6 in steps of 0.15, then back. For the left start (-0.25, -0.294), x runs
        // -0.25, -0.4, -0.55, -0.7, -0.85, -0.7, -0.55, -0.4.
        float[] reach = { 0, .15f, .3f, .45f, .6f, .45f, .3f, .15f };
        Vector3[] positions = new Vector3[8];
        for (int i = 0; i < 8; i++)
        {
            positions[i] = start + direction * reach[i];
        }
        return positions;
    }

    static GameObject Make(string name, string tag, Vector3 position, Transform parent)
    {
        GameObject obj = new GameObject(name);
        obj.tag = tag;
        // The parent is set before the position, so the position given is in world space.
        obj.transform.parent = parent;
        obj.transform.position = position;
        return obj;
    }

    static Rigidbody2D Body(GameObject obj, bool kinematic, float mass)
    {
        Rigidbody2D body = obj.AddComponent<Rigidbody2D>();
        body.isKinematic = kinematic;
        body.mass = mass;
        return body;
    }

    static BoxCollider2D Box(GameObject obj, float width, float height, bool trigger)
    {
        BoxCollider2D box = obj.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }
}
