/*
 * Holds the run's shared counters and switches between the player's camera and a cinematic camera.
 * Awake caches the Player-tagged object's PlayerHP, camera and audio listener. It also caches the
 * stats and leaderboard components on the object named SteamStatsAndLeaderboard, which other
 * scripts reach through stat and board. Each physics step writes KillCount into the kill text and
 * calls the stats update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.AI;

public class GameManager : MonoBehaviour
{
    public int KillCount;
    public Text killtext;
    public int BodypartsCounter;
    public int DamageInflicted;
    public int EnemiesSpawned;
    public int ItemsTaken;
    public bool CinematicMode;
    public bool SurvivalMode;
    [HideInInspector]
    public StatsAndAchievements stat;
    [HideInInspector]
    public UploadLeaderboardKillsData board;
    GameObject Player;
    PlayerHP p;
    Camera cam;
    AudioListener a;

    void Awake()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        p = Player.GetComponent<PlayerHP>();
        cam = Player.GetComponentInChildren<Camera>();
        a = Player.GetComponentInChildren<AudioListener>();
        GameObject GM = GameObject.Find("SteamStatsAndLeaderboard");
        stat = GM.GetComponent<StatsAndAchievements>();
        board = GM.GetComponent<UploadLeaderboardKillsData>();
        
    }

    
    void Start()
    {
        // Time scale, cursor lock and visibility are reset each time the scene starts.
        Time.timeScale = 1;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    /// <summary>
    /// Hands control to the given camera and listener, hides the HUD and makes the player's
    /// rigidbody kinematic. An optional point moves the player there.
    /// </summary>
    public void AtivateCinematicMode(Camera c, AudioListener au, Transform point)
    {
        CinematicMode = true;
        c.enabled = true;
        au.enabled = true;
        p.HUD.SetActive(false);
        cam.enabled = false;
        a.enabled = false;
        p.rb.isKinematic = true;
        if (point != null)
        {
            Player.transform.position = point.transform.position;
        }

    }

    /// <summary>
    /// Reverses AtivateCinematicMode for the same camera and listener, leaving the player where it
    /// is.
    /// </summary>
    public void DisableCinematicMode(Camera c, AudioListener au)
    {
        CinematicMode = false;
        c.enabled = false;
        cam.enabled = true;
        au.enabled = false;
        p.HUD.SetActive(true);
        a.enabled = true;
        p.rb.isKinematic = false;
        
    }


    void Update()
    {
        
    }

    private void FixedUpdate()
    {
        killtext.text = KillCount.ToString();
        stat.OnGameStateChange();
    }
}
