/*
 * Builds, in code, the survival map's objects and their wiring: a player with a camera, a sword
 * and a weapon switcher, a HUD, a game manager carrying the survival spawner, music, inventory and
 * AI manager, and a hidden game-over screen. Build returns a Map1 whose fields point at the
 * objects a caller needs to watch or drive. Make, Inactive and Blanks are the shared helpers:
 * named, tagged and placed objects, hidden ones, and empty named assets. The orc prefab is built
 * on the first Build only and then reused, because it lives in a static field.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The host's part for the survival map "Map1": builds its objects as the scene would hold them, with the fields that
/// the scene sets. Art is not needed: materials, clips and sprites are blank placeholders.
/// </summary>
public class Map1
{
    public GameObject GameManager, Player, Sword, HUD, GameOver;
    public GameManager gm;
    public PlayerHP php;
    public GameOverScript gameOver;
    /// <summary>
    /// Static, so it outlives each Build; the check at the spawner setup builds it only while the
    /// field holds no object.
    /// </summary>
    static GameObject orcPrefab;

    /// <summary>
    /// The parent is set before localPosition, so x and z are measured from the parent; with no
    /// parent they are world coordinates. y is always 0; for example, DamagePoint at z 1 sits one
    /// unit ahead of the sword.
    /// </summary>
    public static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float z = 0)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, 0, z);
        return go;
    }

    /// <summary>
    /// Hidden objects that scripts switch on later, such as notifications, inventory spots and
    /// clubs.
    /// </summary>
    public static GameObject Inactive(string name, GameObject parent = null)
    {
        GameObject go = Make(name, parent);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Gives assets named name plus index, so ("Track", 3) makes Track0, Track1 and Track2; a count
    /// of 0 gives an empty array.
    /// </summary>
    public static T[] Blanks<T>(string name, int count) where T : Object, new()
    {
        var blanks = new T[count];
        for (int i = 0; i < count; i++) blanks[i] = new T { name = name + i };
        return blanks;
    }

    /// <summary>
    /// Every call makes a fresh set of objects; only the orc prefab is shared between calls.
    /// </summary>
    public static Map1 Build()
    {
        var map = new Map1();
        GameObject steam = Make("SteamStatsAndLeaderboard");
        steam.AddComponent<StatsAndAchievements>();
        steam.AddComponent<UploadLeaderboardKillsData>();
        GameObject sound = Make("SoundManager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<AudioManager>().clips = Blanks<AudioClip>("Pickup", 1);

        map.Player = Make("Player", tag: "Player");
        map.php = map.Player.AddComponent<PlayerHP>();
        map.php.hp = 100;
        map.php.rb = map.Player.AddComponent<Rigidbody>();
        map.Player.AddComponent<Collider>();
        map.php.anim = map.Player.AddComponent<Animator>();
        // Off until death: PlayerHP.TakeDamage enables it and sets "die" once hp falls to 0
        // outside campaign mode.
        map.php.anim.enabled = false;
        // Under the player, so ShakeScript.Start finds this camera through the "Player" tag.
        GameObject cam = Make("PlayerCamera", map.Player);
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioListener>();
        cam.AddComponent<ShakeScript>();
        WeaponSwitch ws = cam.AddComponent<WeaponSwitch>();
        map.Sword = Make("Sword", cam);
        map.Sword.AddComponent<Animator>();
        map.Sword.AddComponent<AudioSource>();
        NormalSword sword = map.Sword.AddComponent<NormalSword>();
        sword.hitvfx = map.Sword.AddComponent<ParticleSystem>();
        sword.AttackRange = 2.5f;
        sword.Weapon_Damage = 35;
        sword.DamagePoint = Make("DamagePoint", map.Sword, z: 1);
        // Only the sword is listed, so ChangeWeapon toggles index 0 alone; the other number keys
        // stay dead because every taken flag starts false.
        ws.Weapons = new[] { map.Sword };

        map.HUD = Make("HUD");
        map.php.HUD = map.HUD;
        // One icon, matching the single weapon; UpdateHUD walks WeaponIcons by the same index.
        ws.WeaponIcons = new[] { Make("SwordIcon", map.HUD) };
        Make("HitMarker", map.HUD, "H_Marker").AddComponent<Animator>();

        map.GameManager = Make("GameManager", tag: "GameManager");
        map.GameManager.AddComponent<AudioSource>();
        map.gm = map.GameManager.AddComponent<GameManager>();
        map.gm.SurvivalMode = true;
        // The counter sits under the HUD, so it is hidden along with the HUD when the player dies.
        map.gm.killtext = Make("KillCount", map.HUD).AddComponent<Text>();
        SurvivalModeGM survival = map.GameManager.AddComponent<SurvivalModeGM>();
        survival.php = map.php;
        if (!orcPrefab) orcPrefab = OrcPrefab();
        survival.Enemies = new[] { orcPrefab, orcPrefab, orcPrefab }; //The spawner picks among its first two, then three
        // Two empty slots, the same count as the two EnemySpawn objects made below.
        survival.SpawnPoints = new Transform[2];
        // The seven thresholds run from 5 to 35 in steps of 5.
        survival.Enemies_Level_2 = 5;
        survival.Enemies_Level_3 = 10;
        survival.Enemies_Level_4 = 15;
        survival.Enemies_Level_5 = 20;
        survival.Enemies_Level_6 = 25;
        survival.Enemies_Level_7 = 30;
        survival.Enemies_Level_8 = 35;
        // The player stands at the origin, so the two spawns lie 10 and about 11.7 units away (the
        // square root of 6² + 10²).
        Make("EnemySpawn", tag: "EnemySpawn", z: 10);
        Make("EnemySpawn", tag: "EnemySpawn", x: 6, z: 10);
        SurvivalMusicManager music = map.GameManager.AddComponent<SurvivalMusicManager>();
        music.tracks = Blanks<AudioClip>("Track", 3);
        Inventory inv = map.GameManager.AddComponent<Inventory>();
        inv.notifications = new GameObject[8];
        // Eight hidden notifications, parented to the HUD.
        for (int i = 0; i < 8; i++) inv.notifications[i] = Inactive("Notification" + i, map.HUD);
        inv.sprites = Blanks<Sprite>("ItemSprite", 7);
        inv.texts = new Text[6];
        inv.image_Spots = new Image[6];
        inv.gameobjectSpots = new GameObject[6];
        // Each spot carries both its Text and its Image on one hidden object, so the three arrays
        // stay aligned by index.
        for (int i = 0; i < 6; i++)
        {
            inv.gameobjectSpots[i] = Inactive("Spot" + i, map.HUD);
            inv.texts[i] = inv.gameobjectSpots[i].AddComponent<Text>();
            inv.image_Spots[i] = inv.gameobjectSpots[i].AddComponent<Image>();
        }
        map.GameManager.AddComponent<AIManager>().GolemImpactRadius = 5;

        // PlayerHP.TakeDamage turns this screen on when the player dies.
        map.GameOver = Make("GameOver");
        map.php.GameOverUI = map.GameOver;
        map.gameOver = map.GameOver.AddComponent<GameOverScript>();
        map.gameOver.EnemiesKilled = Make("EnemiesKilled", map.GameOver).AddComponent<Text>();
        map.gameOver.Record = Make("Record", map.GameOver).AddComponent<Text>();
        map.gameOver.EnemiesSpawned = Make("EnemiesSpawned", map.GameOver).AddComponent<Text>();
        map.gameOver.FlyingBodyparts = Make("FlyingBodyparts", map.GameOver).AddComponent<Text>();
        map.gameOver.WeaponsPicked = Make("WeaponsPicked", map.GameOver).AddComponent<Text>();
        map.gameOver.DamageTaken = Make("DamageTaken", map.GameOver).AddComponent<Text>();
        map.gameOver.DamageInflicted = Make("DamageInflicted", map.GameOver).AddComponent<Text>();
        map.gameOver.presskey = Inactive("PressAnyKey", map.GameOver);
        // Stays hidden unless UploadLeaderboardKillsData.UpdateScores finds that the kill upload
        // raised the best score.
        map.gameOver.data = Inactive("NewRecord", map.GameOver);
        // Deactivated only after its children and components are in place.
        map.GameOver.SetActive(false);
        return map;
    }

    /// <summary>The common orc, kept outside the scene as a prefab.</summary>
    public static GameObject OrcPrefab()
    {
        // The orc stands at the world origin, tagged "Enemy", the tag that Program's frame loop
        // searches for.
        GameObject orc = Make("Orc", tag: "Enemy");
        orc.AddComponent<Collider>();
        orc.AddComponent<Animator>();
        orc.AddComponent<AudioSource>();
        orc.AddComponent<NavMeshAgent>().speed = 3.5f;
        EnemyHP hp = orc.AddComponent<EnemyHP>();
        hp.HP = 100;
        hp.MyType = EnemyType.ORC;
        hp.ORC_ENEMY = true;
        hp.hitvfx = orc.AddComponent<ParticleSystem>();
        hp.Hit_Clip = new AudioClip { name = "Hit" };
        hp.Dismember_Clip = new AudioClip { name = "Dismember" };
        hp.Dismember_Clip2 = new AudioClip { name = "Dismember2" };
        // Gore impulses: 300 weak and 600 strong, within a radius of 3.
        hp.Gore_Impulse_Force_Weak = 300;
        hp.Gore_Impulse_Force_Strong = 600;
        hp.Gore_Impulse_Radius = 3;
        hp.ImpulsePoint = Make("ImpulsePoint", orc);
        Make("Body", orc).AddComponent<SkinnedMeshRenderer>();
        // Hidden gore body with one piece; that piece's renderer is the only entry
        // GoryMaterialManager gets.
        hp.GoreMesh = Inactive("GoreMesh", orc);
        GameObject piece = Make("GorePiece", hp.GoreMesh);
        piece.AddComponent<Rigidbody>();
        piece.AddComponent<Collider>();
        hp.GoreMesh.AddComponent<GoryMaterialManager>().gMat = new Renderer[] { piece.AddComponent<Renderer>() };
        // Four hidden clubs; ClubManager receives this same array below.
        hp.clubs = new[] { Inactive("Club", orc), Inactive("IceClub", orc), Inactive("FireClub", orc), Inactive("OrangeClub", orc) };

        GenericOrcAI ai = orc.AddComponent<GenericOrcAI>();
        ai.Main_Attack_Damage = 10;
        ai.clips = Blanks<AudioClip>("Step", 6);
        ai.Ice = Inactive("Ice", orc);
        ai.FrostSmoke = ai.Ice.AddComponent<ParticleSystem>();
        MaterialRandomizer skins = orc.AddComponent<MaterialRandomizer>();
        skins.Materials = new Material[6];
        // Six skin materials, named by this array, fill the six slots.
        string[] names = { "BlueSkin", "GreenSkin", "OrangeSkin", "RedSkin", "StoneSkin", "TribalSkin" };
        for (int i = 0; i < 6; i++) skins.Materials[i] = new Material { name = names[i] };
        orc.AddComponent<ClubManager>().clubs = hp.clubs;
        // The child that Program sends OnTriggerStay and OnTriggerExit to.
        Make("Detection", orc).AddComponent<DetectionScript>();
        Engine.MakePrefab(orc);
        return orc;
    }
}
