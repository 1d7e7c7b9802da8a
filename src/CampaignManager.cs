/*
 * Runs one campaign map. Start flags the player as in campaign mode, turns off survival mode,
 * collects the EnemySpawn-tagged transforms and starts spawnType repeating every WaitTime seconds.
 * Update watches kills against the starting enemy total, player HP and, in boss mode, boss HP. On
 * the first of these to end the map it starts YouWin or YouLose, which set the flags that let any
 * key advance or restart. Other scripts share its state: CanSpawnEnemies, the AudioSource and its
 * clips, LoadNextScene, and the stop and resume enemy pair used around cinematics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CampaignManager : MonoBehaviour {


	public bool BossMode;
	public bool FinalBossMode;
	public EnemyHP BossHP;

	public bool CanSpawnEnemies = true;
	[Header("Map Variables")]
	public GameObject[] EnemyTypes;
	 

	public bool Green_Orcs = true;
	public bool Stone_Orcs = false;
	public bool Orange_Skin = false;
	public bool Tribal_Orc = false;
	public bool Fire_Orcs = false;
	public bool Ice_Orcs = false;
	public bool Shield_Enabled = false;
	public bool Bow_Enabled = false;
	public bool Wand_Enabled = false;
	public bool Bomb_Enabled = false;

	public int totalEnemies;
	/// <summary>
	/// Copied from totalEnemies in Start, before spawning counts totalEnemies down, so it keeps the
	/// original goal.
	/// </summary>
	int EnemiesToKillAndWin;
	public int Killed_Enemies;
	public int Max_Enemies_On_Map = 20;
	public float WaitTime = 2;
	/// <summary>
	/// Exclusive upper bound for the batch-size roll; at 1, Random.Range(0, 1) can only return 0,
	/// so only EnemiesAmmount_1 batches spawn.
	/// </summary>
	int enemyrange = 1;
	public int EnemiesAmmount_1 = 1;
	public int EnemiesAmmount_2 = 3;
	public int EnemiesAmmount_3 = 5;
	public GameObject Cinematic_Ending; 
	public GameObject BlackScreenIntro;
	int enemiescount;
	GameObject[] EnemiesOnMap;
	Transform[] SpawnPoints;
	int SpawnPointsNumber;
	int r;
	int r_enemy;
	PlayerHP php;
	int r2;
	int r3;
	int r4;
	GameObject GameManager;
	GameManager gm;

	public GameObject YouWinUI;
	public GameObject GameOverUI;

	bool Game_Is_Over;
	bool CanRestart;
	bool GoNextScene;
	public GameObject PkeyGO;
	public GameObject PkeyYW;
	public string NextSceneName;
	bool FinishedMap;
	public Animator blackscreen_Ending_Animator;
	bool EventActivated;
	public GameObject Map3Cinematic;
	GameObject[] Enemies;
	public AudioSource a;
	public AudioClip[] clip;


	void Awake()
	{
		// Runs before Start, so the source found here replaces any inspector value before
		// PlayMusic or the cinematic scripts use it.
		a = GetComponent<AudioSource> ();
	}


	// Use this for initialization
	void Start () {

		GameObject GO = GameObject.FindGameObjectWithTag ("Player");
		php = GO.GetComponent<PlayerHP>();
		php.CampaignMode = true;

		GameManager = GameObject.FindGameObjectWithTag ("GameManager");
		gm = GameManager.GetComponent<GameManager> ();
		gm.SurvivalMode = false;


		InitializeSpawns();

		SpawnPointsNumber = SpawnPoints.Length;
		r_enemy = EnemyTypes.Length;
		EnemiesToKillAndWin = totalEnemies;

		// InvokeRepeating reads WaitTime once here, so later changes to WaitTime don't change the
		// spawn rate.
		InvokeRepeating("spawnType", 3f, WaitTime);

		if (BlackScreenIntro != null)
		{
			BlackScreenIntro.SetActive (true);
		}
	}

	public void PlayMusic()
	{
		// clip index 0 is the map music, 1 the game-over sound, and 2 is played by the cinematic
		// scripts.
		a.clip = clip [0];
		a.Play ();
	}

	public void spawnType()
	{
		if (CanSpawnEnemies == true)
		{
			
			    EnemiesOnMap = GameObject.FindGameObjectsWithTag("Enemy");
				enemiescount = EnemiesOnMap.Length;
				print (enemiescount);
				if (php.alive == true)
				{
					// The cap is checked before a batch is spawned, so a batch can go past it:
					// with 19 enemies alive and a batch of 5, the map holds 24.
					if (enemiescount < Max_Enemies_On_Map)
					{
						// totalEnemies can drop below zero when a batch is bigger than what
						// remains; after that this check stops all spawning.
						if (totalEnemies > 0)
						{
							r = UnityEngine.Random.Range(0, enemyrange);
							switch (r)
							{
							case 0:
								spawnEnemy(EnemiesAmmount_1);
								totalEnemies = totalEnemies - EnemiesAmmount_1;
								gm.EnemiesSpawned += EnemiesAmmount_1;
								break;
							case 1:
								spawnEnemy(EnemiesAmmount_2);
								totalEnemies =totalEnemies- EnemiesAmmount_2;
								gm.EnemiesSpawned += EnemiesAmmount_2;
								break;
							case 2:
								spawnEnemy(EnemiesAmmount_3);
								totalEnemies =totalEnemies - EnemiesAmmount_3;
								gm.EnemiesSpawned += EnemiesAmmount_3;
								break;
							default:

								break;
							}
						}

					}
				}
				
			
		}
	}


	public void spawnEnemy(int EnemiesAmount)
	{
		// One spawn point is picked for the whole batch, while the enemy type is rolled again for
		// each enemy.
		r3 = UnityEngine.Random.Range(0, SpawnPointsNumber);
		// A do-while, so a count of 0 or less still spawns one enemy.
		do
		{
		r2 = UnityEngine.Random.Range(0, r_enemy);

		EnemiesAmount--;

		GameObject a =Instantiate (EnemyTypes [r2], SpawnPoints[r3]);
		// Unparenting keeps the world position gained from spawning under the spawn point but
		// frees the enemy from that transform.
		a.transform.parent = null;
		}while(EnemiesAmount > 0);
	}



	public void InitializeSpawns()
	{
			GameObject[] TemporarysSpawnPositioning = GameObject.FindGameObjectsWithTag("EnemySpawn");

			// Resizing a null array creates a new one of the given length, so this also serves as
			// the first allocation.
			System.Array.Resize (ref SpawnPoints, TemporarysSpawnPositioning.Length);

			int i =0;
			foreach (GameObject tsp in TemporarysSpawnPositioning)
			{
				SpawnPoints[i] = tsp.transform;
				i++;
			}
	}

	public void FinishGame()
	{
		
	}

	public void StopAllEnemies()
	{
		Enemies = GameObject.FindGameObjectsWithTag ("Enemy");

		foreach (GameObject a in Enemies)
		{
			a.SetActive (false);
		}
	}

	public void ResumeAllEnemies()
	{
		// Iterates the array filled by the last StopAllEnemies call, so StopAllEnemies must run
		// first. Deactivated enemies can't be found by tag, which is why the array is kept.
		foreach (GameObject a in Enemies)
		{
			a.SetActive (true);
		}
	}


	/// <summary>
	/// Waits five seconds, saves and shows the win screen, then after three more seconds shows the
	/// key prompt and arms GoNextScene for Update.
	/// </summary>
	public IEnumerator YouWin()
	{
		yield return new WaitForSeconds (5.0f);
		Save ();
		YouWinUI.SetActive (true);
		php.HUD.SetActive (false);
		php.rb.isKinematic = true;
		yield return new WaitForSeconds (3.0f);
		PkeyYW.SetActive (true);
		GoNextScene = true;
	}

	public IEnumerator YouLose()
	{
		a.clip = clip [1];
		a.Play ();

		GameOverUI.SetActive (true);
		php.HUD.SetActive (false);
		php.anim.enabled = true;
		php.rb.isKinematic = true;
		php.anim.SetBool("die", true);
		yield return new WaitForSeconds (3.0f);
		PkeyGO.SetActive (true);
		CanRestart = true;
	}

	/// <summary>
	/// Unlocks a chapter only for these four next-scene names; any other name saves nothing. The
	/// cinematic scripts set the Chapter3, Chapter4 and Chapter6 keys themselves.
	/// </summary>
	public void Save()
	{
		switch (NextSceneName)
		{

		case "Map2Campaign":
			PlayerPrefs.SetInt ("Chapter2", 1);
			print ("Saved");
			break;

		case "Map5Campaign":
			PlayerPrefs.SetInt ("Chapter5", 1);
			print ("Saved");
			break;

		case "Map7Campaign":
			PlayerPrefs.SetInt ("Chapter7", 1);
			print ("Saved");
			break;

		case "Map8Campaign":
			PlayerPrefs.SetInt ("Chapter8", 1);
			print ("Saved");
			break;

		default:

				break;
		}
	}

	public void LoadNextScene()
	{
		SceneManager.LoadScene (NextSceneName);
	}

	public IEnumerator FadeToBlack()
	{
		blackscreen_Ending_Animator.SetBool ("Fade", true);
		yield return new WaitForSeconds (3.0f);
		LoadNextScene ();
	}

	public void Events()
	{
		// Integer division: with a goal of 25, 25 / 2 is 12, so the Map3 cinematic starts at the
		// 13th kill, and only once because of EventActivated.
		if (NextSceneName == "Map4Campaign" && Killed_Enemies > EnemiesToKillAndWin / 2 && EventActivated == false)
		{
			EventActivated = true;
			StopAllEnemies ();
			Map3Cinematic.SetActive (true);
			Map3KnightJump a = Map3Cinematic.GetComponent<Map3KnightJump> ();
			a.Flames.SetActive (true);
		}
	}



	// Update is called once per frame
	void Update () {

		// The win check comes first, and Game_Is_Over stops the loss and boss checks from starting
		// a second ending coroutine.
		if (Killed_Enemies >= EnemiesToKillAndWin && Game_Is_Over == false)
		{
			Game_Is_Over = true;
			StartCoroutine ("YouWin");
		}

		if (php.hp <= 0 && php.alive == true && Game_Is_Over == false)
		{
			Game_Is_Over = true;
			php.alive = false;
			StartCoroutine ("YouLose");
		}

		// CanRestart is set only three seconds into YouLose, so key presses before the prompt
		// don't reload the scene.
		if (Input.anyKey == true && CanRestart == true)
		{
			SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);
		}

		// FinishedMap makes the advance happen once; with no ending cinematic set, the fade
		// coroutine loads NextSceneName after three seconds.
		if (Input.anyKey == true && GoNextScene == true && FinishedMap == false)
		{
			FinishedMap = true;

			if (Cinematic_Ending != null)
			{
				YouWinUI.SetActive (false);
				Cinematic_Ending.SetActive (true);
			}
			else
			{
				StartCoroutine ("FadeToBlack");
			}
		}

		Events ();


		if (BossMode == true)
		{
			if (BossHP.HP <= 0 && Game_Is_Over == false)
			{
				Game_Is_Over = true;
				StartCoroutine ("YouWin");
			}
		}

	}
}
