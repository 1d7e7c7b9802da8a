/*
 * Runs the Map3 ending scene. Start hides Varglar, turns off the ally AI and enters cinematic mode
 * with the inspector camera and listener and the player at PlayerStandPoint. Update polls the
 * dialogue's Events flags and resumes the paused Animator at certain lines. NextScene unlocks
 * Chapter4 and loads the campaign's next scene.
 */
using UnityEngine;

public class Map3EndingScript : MonoBehaviour
{
	GameManager gm;
	GameObject GameManager;
	public Camera cam;
	public AudioListener a;
	public GameObject PlayerStandPoint;
	public Animator anim;
	public Animator knight;
	public DialogueDisplay ds;
	public bool Event1Activated;
	public bool Event2Activated;
	public bool Event3Activated;
	public bool Event4Activated;
	public bool Event5Activated;
	public CampaignManager c;
	public GameObject Varglar;
	public AllyAIManager ai;

	// Use this for initialization
	void Start ()
	{
		Varglar.SetActive (false);
		ai.enabled = false;
		GameManager = GameObject.FindGameObjectWithTag ("GameManager");
		gm = GameManager.GetComponent<GameManager> ();


		gm.AtivateCinematicMode (cam, a, PlayerStandPoint.transform);
	}

	public void DisableCinematic()
	{
		gm.DisableCinematicMode (cam, a);
	}

	public void PauseAnimation()
	{
		anim.speed = 0;
	}

	public void ResumeAnimation()
	{
		anim.speed = 1;
	}

	public void NextScene()
	{
		PlayerPrefs.SetInt ("Chapter4",1);
		c.LoadNextScene ();
	}

	// Update is called once per frame
	void Update ()
	{

		// Reads Events 0 to 4, so the dialogue must have at least five entries. Events 0 to 2 only
		// set their flags; events 3 and 4 also resume the Animator, once each.
		if (ds.Events [0] == true && Event1Activated == false)
		{
			Event1Activated = true;
		}

		if (ds.Events [1] == true && Event2Activated == false)
		{
			Event2Activated = true;
		}

		if (ds.Events [2] == true && Event3Activated == false)
		{
			Event3Activated = true;
		}

		if (ds.Events [3] == true && Event4Activated == false)
		{
			Event4Activated = true;
			ResumeAnimation ();
		}

		if (ds.Events [4] == true && Event5Activated == false)
		{
			Event5Activated = true;
			ResumeAnimation ();
		}


		// Unlike the events above, this has no flag, so after the dialogue ends it forces speed
		// back to 1 every frame and a later PauseAnimation is undone at once.
		if (ds.dialogueOver == true)
		{
			ResumeAnimation ();
		}
	}
}
