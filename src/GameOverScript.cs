/*
 * Runs the game-over screen. Awake caches the GameManager, music manager and PlayerHP so they are
 * ready for Start. Start counts a loss in the stats and switches the music to the first track. It
 * then fills each text field from the GameManager counters and the player's damage counter, and
 * submits the kill count to the leaderboard. A 3 second coroutine then shows the press-key prompt
 * and allows a restart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverScript : MonoBehaviour
{
    public Text EnemiesKilled;
    public Text Record;

    public Text EnemiesSpawned;
    public Text FlyingBodyparts;
    public Text WeaponsPicked;
    public Text DamageTaken;
    public Text DamageInflicted;
    GameManager gm;
    GameObject GameManager;
    GameObject Player;

    PlayerHP php;
    public GameObject presskey;

    public GameObject data;
    bool CanRestart;

    SurvivalMusicManager m;
    void Awake()
    {
        this.GameManager = GameObject.FindGameObjectWithTag("GameManager");
        Player = GameObject.FindGameObjectWithTag("Player");
        gm = GameManager.GetComponent<GameManager>();
        m = GameManager.GetComponent<SurvivalMusicManager>();
        php = Player.GetComponent<PlayerHP>();
    }
    // Start is called before the first frame update
    void Start()
    {
        gm.stat.m_gameLosses = gm.stat.m_gameLosses + 1;
        m.source_1.clip = m.tracks[0];
        m.source_1.Play();
        EnemiesKilled.text = gm.KillCount.ToString();
        EnemiesSpawned.text = gm.EnemiesSpawned.ToString();
        FlyingBodyparts.text = gm.BodypartsCounter.ToString();
        WeaponsPicked.text = gm.ItemsTaken.ToString();
        DamageInflicted.text = gm.DamageInflicted.ToString();
        DamageTaken.text = php.damagecounter.ToString();
        gm.board.UpdateScores(gm.KillCount, data);
        StartCoroutine("WaitForRestart");
    }

    public IEnumerator WaitForRestart()
    {
        yield return new WaitForSeconds(3);
        presskey.SetActive(true);
        CanRestart = true;
    }

    void Update()
    {
        // Once the delay has passed, any key held during a frame reloads the active scene by its
        // build index.
        if (Input.anyKey && CanRestart)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}
