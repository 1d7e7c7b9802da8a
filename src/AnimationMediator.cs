/*
 * Drives a scripted intro by switching the spirit and camera Animators, the text box and a black
 * panel that are held by a CampaignIntroManager on the object named "GameManager". Its public
 * methods switch one piece on, or pause or resume it by setting Animator speed to 0 or 1. Update
 * waits for that manager's dialogue to finish, then hides the text box and restarts the spirit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimationMediator : MonoBehaviour {

	CampaignIntroManager c;
	GameObject manager;
	bool vanished;


	// Use this for initialization
	void Start () 
	{
		// Looks the object up by name, not by tag, so it must be named exactly "GameManager".
		manager = GameObject.Find ("GameManager");
		c = manager.GetComponent<CampaignIntroManager>();
	}

	public void LoadMap()
	{
		SceneManager.LoadScene ("Map1Campaign");
	}

	public void StartSpiritSequence()
	{
		c.SpiritAnim.enabled = true;
	}

	public void StartTextSequence()
	{
		c.TextContainer.SetActive (true);
	}

	public void StartCameraMovement()
	{
		c.CameraAnim.enabled = true;
	}

	public void PauseSpirit()
	{
		c.SpiritAnim.speed = 0;
	}

	public void ResumeSpirit()
	{
		c.SpiritAnim.speed = 1;
	}

	public void PauseCamera()
	{
		c.CameraAnim.speed = 0;
	}

	public void ResumeCamera()
	{
		c.CameraAnim.speed = 1;
	}

	public void PausePanel()
	{
		c.BlackPanel.speed = 0;
	}

	public void ResumePanel()
	{
		c.BlackPanel.speed = 1;
	}

	// Update is called once per frame
	void Update () 
	{
		
		// The vanished flag makes this a one-shot: after the first frame with dialogueOver true,
		// the text is hidden and the spirit resumed once, not every frame.
		if (vanished == false)
		{
			if (c.d.dialogueOver == true)
			{
				vanished = true;
				c.TextContainer.SetActive (false);
				ResumeSpirit ();

			}
		}
	}
}
