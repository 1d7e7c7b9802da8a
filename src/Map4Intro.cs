/*
 * Runs the Map4 intro cinematic with the player's own camera and listener and the player at
 * PlayerStandPoint. Spawning is paused from Start until SelfDisable. PauseAnim freezes the
 * cinematic and opens the dialogue; once the dialogue ends, Update resumes it and sets the
 * knight's "Run" bool. SelfDisable turns spawning back on, plays the campaign's clip 2, shows
 * Varglar and returns control from cinematic mode.
 */
using UnityEngine;

public class Map4Intro : MonoBehaviour {

	public GameManager gm;
	public Animator KAnim;
	public Animator Cinematic;

	GameObject GameManager;
	Camera cam;
	AudioListener a;
	public GameObject PlayerStandPoint;
	GameObject Player;
	public GameObject DialogueContainer;
	public DialogueDisplay d;
	bool D_ended;
	CampaignManager c;
	public GameObject Varglar;

	// Use this for initialization
	void Start () 
	{
		
		GameManager = GameObject.FindGameObjectWithTag ("GameManager");
		Player = GameObject.FindGameObjectWithTag ("Player");
		cam = Player.GetComponentInChildren<Camera> ();
		a = Player.GetComponentInChildren<AudioListener> ();
		gm = GameManager.GetComponent<GameManager> ();

		gm.AtivateCinematicMode (cam, a, PlayerStandPoint.transform);

		c = GameManager.GetComponent<CampaignManager> ();
		// Blocks the campaign's repeating spawner for the whole intro; SelfDisable is the only
		// place shown that turns it back on.
		c.CanSpawnEnemies = false;
	}

	public void StopKnight()
	{
		KAnim.SetBool ("Iddle", true);
	}

	public void KnightRun()
	{
		KAnim.SetBool ("Run", true);
	}

	public void PauseAnim()
	{
		Cinematic.speed = 0;
		ActivateDialogue ();

	}

	public void ResumeAnim()
	{
		Cinematic.speed = 1;
	}

	public void ActivateDialogue()
	{
		DialogueContainer.SetActive (true);
	}

	public void SelfDisable()
	{
		c.a.clip = c.clip [2];
		c.a.Play ();
		c.CanSpawnEnemies = true;
		Varglar.SetActive (true);
		// Deactivating the object doesn't stop this method, so the cinematic mode call below still
		// runs.
		this.gameObject.SetActive(false);
		gm.DisableCinematicMode (cam, a);
	}

	// Update is called once per frame
	void Update () 
	{
		// D_ended makes the resume and the "Run" bool happen once.
		if (d.dialogueOver == true && D_ended == false)
		{
			D_ended = true;
			ResumeAnim ();
			KnightRun ();
		}
	}
}
