using UnityEngine;
using System;

public class SurvivalModeGM : MonoBehaviour {
    public GameObject[] Enemies; // This fills the array with enemy prefabs
    public Transform[] SpawnPoints; // This fills the array with spawn points

    int r_transform; // This is used to slect a random spawn point
    int r;           // This is used to slect a random enemy type to spawn 
    int r_enemy;     // This barrier is used to alow for a wider range of randomly selected enemies
    int r2;          // This is used to slect a random enemy type to spawn
    int r3;          // This is used to slect a random spawn point to spawn the chosen enemy at
    int r4;          // To be used for spawning of the items


    public int EnemiesAmmount_1 = 1;    // This is the ammount of enemies that will be selected for the first spawn
    public int EnemiesAmmount_2 = 3;    // This is the ammount of enemies that will be selected for the second spawn
    public int EnemiesAmmount_3 = 5;    // This is the ammount of enemies that will be selected for the third spawn


    GameObject GameManager;        // This is used to call the game manager
    GameManager gm;                // This is used to call the game manager

    public PlayerHP php;            // This is used to get the player

    public int Enemies_Level_2;     // This is the amound to kill for level 2 spawns
    public int Enemies_Level_3;     // This is the amound to kill for level 3 spawns
    public int Enemies_Level_4;     // This is the amound to kill for level 4 spawns
    public int Enemies_Level_5;     // This is the amound to kill for level 5 spawns
    public int Enemies_Level_6;     // This is the amound to kill for level 6 spawns
    public int Enemies_Level_7;     // This is the amound to kill for level 7 spawns
    public int Enemies_Level_8;     // This is the amound to kill for level 8 spawns

    GameObject[] EnemiesOnMap;      // This is used to find the enemies within the scene
    float enemiescount = 0f;        // This is used to count the enemies within the scene
    float WaitTime = 2f;            // This is the time between the first spawn and enemies appearing in the scene
    int enemyrange = 1;             // This is the barrier used to more or less alow for medium level enemies to spawn

    // Use this for initialization
    void Start() {
        GameManager = GameObject.FindGameObjectWithTag("GameManager");
        InitializeSpawns();
        gm = GameManager.GetComponent<GameManager>();
        // Spawns the first set of enemies at the start of the level
        InvokeRepeating("spawnType", 3f, WaitTime);

        // This sets the barriers for randomly selected types
        r_transform = SpawnPoints.Length;
        // Until level 6 raises this to 3, only the first two enemy prefabs can be picked, so
        // Enemies needs at least three entries by then.
        r_enemy = 2;
    }


    ///<summary>This grabs the spawn points in our scene
    ///and fills the array.
    ///</summary>    
    public void InitializeSpawns() {
        GameObject[] spawnPoints;
        spawnPoints = GameObject.FindGameObjectsWithTag("EnemySpawn");
        int i = 0;
        foreach (GameObject spawnpoint in spawnPoints) {
            // SpawnPoints must already be at least as long as the number of tagged spawn objects,
            // because this writes into it by index.
            SpawnPoints[i] = spawnpoint.transform;
            i++;
        }
    }


    ///<summary>This function spawns enemies and modifies the amount spawned
    ///based upon the current kill count
    ///</summary>
    public void spawnType() {
        // This condition is set to check wether the player is alive first.
        if (php.alive) {
            // This modifies the game difficulty by giving our script new values
            float PreviousWaitTime = WaitTime;
            ModifyDifficulty();
            // A new wait time sets the pace from this spawn on
            if (WaitTime != PreviousWaitTime) {
                CancelInvoke("spawnType");
                InvokeRepeating("spawnType", WaitTime, WaitTime);
            }
            // The integer maximum is exclusive, so with enemyrange 1 only the first amount is used
            // until level 4 widens it to all three.
            r = UnityEngine.Random.Range(0, enemyrange);
            switch (r) {
                case 0:
                    spawnEnemy(EnemiesAmmount_1);
                    gm.EnemiesSpawned += EnemiesAmmount_1;
                    break;
                case 1:
                    spawnEnemy(EnemiesAmmount_2);
                    gm.EnemiesSpawned += EnemiesAmmount_2;
                    break;
                case 2:
                    spawnEnemy(EnemiesAmmount_3);
                    gm.EnemiesSpawned += EnemiesAmmount_3;
                    break;
            }
        }
    }
    
    public void ModifyDifficulty() {
        // The bounds are strict, so a kill count equal to a threshold matches no band and the
        // previous settings stay in place.
        if (gm.KillCount > Enemies_Level_2 && gm.KillCount < Enemies_Level_3) {
            WaitTime = 1f;
            print("LEVEL 2");
        }
        if (gm.KillCount > Enemies_Level_3 && gm.KillCount < Enemies_Level_4) {
            WaitTime = 0.5f;
            print("LEVEL 3");
        }
        if (gm.KillCount > Enemies_Level_4 && gm.KillCount < Enemies_Level_5) {
            WaitTime = 4f;
            enemyrange = 3;
            print("LEVEL 4");
        }
        // Level 5 only prints and keeps the level 4 pace.
        if (gm.KillCount > Enemies_Level_5 && gm.KillCount < Enemies_Level_6) {
            print("LEVEL 5");
        }
        if (gm.KillCount > Enemies_Level_6 && gm.KillCount < Enemies_Level_7) {
            r_enemy = 3;
            print("LEVEL 6");
        }
    }


    ///<summary>This function actually does the spawning depending on the inputted variables
    ///once the spawning condition from our spawntype function is satistied.
    ///</summary>
    public void spawnEnemy(int EnemiesAmount) {
        // One spawn point is picked per batch, so every enemy in a batch appears at the same
        // point.
        r3 = UnityEngine.Random.Range(0, r_transform);
        // A do-while always spawns at least one enemy, even when EnemiesAmount is zero or
        // negative.
        do {
            r2 = UnityEngine.Random.Range(0, r_enemy); // r2 is assigned a random value between 0 and whatever r_enemy is set to
            EnemiesAmount--;                              // This is a value which is used specifically to determine how many GameObjects to spawn in the do loop
            GameObject newEnemy = Instantiate(Enemies[r2], SpawnPoints[r3]);
            // Detaching keeps the enemy from following the spawn point it was instantiated under.
            newEnemy.transform.parent = null;
        } while (EnemiesAmount > 0);
    }
}
