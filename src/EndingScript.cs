/*
 * Runs a scripted ending that uses the player's own camera and listener in cinematic mode, with
 * the player placed at PlayerStandPoint. PauseAnim freezes the cinematic Animator and shows the
 * dialogue box. Update resumes the Animator and hides the box once the dialogue is over. LightOn
 * fades fog distance in steps, and EndCinematic unlocks Chapter6 and loads the next scene through
 * the CampaignManager on the GameManager object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndingScript : MonoBehaviour {

	GameManager gm;
	public Animator Cinematic;

	GameObject GameManager;
	Camera cam;
	AudioListener a;
	public GameObject PlayerStandPoint;
	GameObject Player;
	public GameObject DialogueContainer;
	public DialogueDisplay d;
	bool D_ended;
	CampaignManager camp;

	// Use this for initialization
	void Start () 
	{
		GameManager = GameObject.FindGameObjectWithTag ("GameManager");
		Player = GameObject.FindGameObjectWithTag ("Player");
		cam = Player.GetComponentInChildren<Camera> ();
		a = Player.GetComponentInChildren<AudioListener> ();
		gm = GameManager.GetComponent<GameManager> ();

		gm.AtivateCinematicMode (cam, a, PlayerStandPoint.transform);

		// Taken from the GameManager-tagged object, so a CampaignManager must be on that same
		// object for EndCinematic to work.
		camp = GameManager.GetComponent<CampaignManager> ();
	}

	public void PauseAnim()
	{
		Cinematic.speed = 0;
		ActivateDialogue ();

	}

	public void ResumeAnim()
	{
		Cinematic.speed = 1;
		DialogueContainer.SetActive (false);
	}

	public void ActivateDialogue()
	{
		DialogueContainer.SetActive (true);
	}

	public IEnumerator LightOn()
	{
		// Pushes fog end distance from 55 to 70 in steps of 5 every half second, 1.5 seconds in
		// all.
		RenderSettings.fogEndDistance = 55;
		yield return new WaitForSeconds (0.5f);
		RenderSettings.fogEndDistance = 60;
		yield return new WaitForSeconds (0.5f);
		RenderSettings.fogEndDistance = 65;
		yield return new WaitForSeconds (0.5f);
		RenderSettings.fogEndDistance = 70;
	}

	public void EndCinematic()
	{
		
		PlayerPrefs.SetInt ("Chapter6",1);
		camp.LoadNextScene ();
	}

	// Update is called once per frame
	void Update () 
	{
		// D_ended limits this to the first finished dialogue; later pauses stay paused.
		if (d.dialogueOver == true && D_ended == false)
		{
			D_ended = true;
			ResumeAnim ();
		}
		
	}
}
