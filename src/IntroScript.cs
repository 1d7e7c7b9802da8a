/*
 * Hands the view to this object's child camera and listener through GameManager's cinematic mode
 * when it starts, with no stand point. ActivateCam gives control back by turning that mode off for
 * the same camera and listener.
 */
using UnityEngine;

public class IntroScript : MonoBehaviour {

	Camera cam;
	GameObject canvas;
	AudioListener a;
	GameObject Player;
	GameObject GameManager;
	GameManager gm;
	AudioListener a2;
	PlayerHP p;
	GameObject MainCameraGo;

	// Use this for initialization
	void Start () 
	{
		GameManager = GameObject.FindGameObjectWithTag ("GameManager");
		gm = GameManager.GetComponent<GameManager> ();

		a2 = GetComponentInChildren<AudioListener>();
		cam = GetComponentInChildren<Camera>();

		gm.AtivateCinematicMode (cam, a2, null);
	}

	public void ActivateCam()
	{
		gm.DisableCinematicMode (cam, a2);

	}

	// Update is called once per frame
	void Update () {
		
	}
}
