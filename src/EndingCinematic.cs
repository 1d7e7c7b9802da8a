/*
 * Plays an end-of-map cinematic. Start switches to this object's own child camera and listener
 * through GameManager's cinematic mode, places the player at PlayerPoint and plays the campaign's
 * clip 2. PauseAnimation freezes the Animator; Update restarts it once the dialogue reports it is
 * over. LoadNextMap unlocks Chapter3 and loads the campaign manager's next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndingCinematic : MonoBehaviour
{
	public ParticleSystem ps;
	public GameObject DialogueContainer;
	public Animator anim;
	public DialogueDisplay d;
	bool displayed;

	GameObject Player;
	GameObject GameManager;
	GameManager gm;
	AudioListener a2;
	PlayerHP p;
	Camera cam;
	public CampaignManager c;
	public Transform PlayerPoint;

	// Use this for initialization
	void Start () 
	{

		GameManager = GameObject.FindGameObjectWithTag ("GameManager");
		gm = GameManager.GetComponent<GameManager> ();

		a2 = GetComponentInChildren<AudioListener>();
		cam = GetComponentInChildren<Camera>();

		gm.AtivateCinematicMode (cam, a2, PlayerPoint);

		c.a.clip = c.clip [2];
		c.a.Play ();
	}

	public void EndCinematic()
	{
		anim.speed = 1;
	}

	public void PauseAnimation()
	{
		anim.speed = 0;
	}

	public IEnumerator End()
	{
		yield return new WaitForSeconds (4.0f);
	}

	public void LoadNextMap()
	{
		PlayerPrefs.SetInt ("Chapter3",1);
		c.LoadNextScene ();
	}

	// Update is called once per frame
	void Update ()
	{

		// The displayed flag makes the resume happen once, so a later PauseAnimation is not undone
		// the next frame.
		if (d.dialogueOver == true && displayed == false)
		{
			displayed = true;
			EndCinematic ();
		}
	}
}
