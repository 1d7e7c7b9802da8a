/*
 * Runs a level intro cutscene. Start enters cinematic mode; PauseAnim freezes the cinematic
 * animator, idles the knight and opens the dialogue. When the dialogue ends, Update resumes the
 * animation, sets the knight running and hides the dialogue. SelfDisable ends the intro: it plays
 * campaign music clip 0, allows enemy spawns, activates Varglar, deactivates this object and
 * leaves cinematic mode.
 */
using UnityEngine;

public class Map6Intro : MonoBehaviour
{
    GameManager gm;
	public Animator KAnim, Cinematic;
    GameObject GameManager;

	Camera cam;
	AudioListener a;

	public GameObject PlayerStandPoint;
	GameObject Player;

	public GameObject DialogueContainer;

	public DialogueDisplay d;
	bool D_ended;
	public GameObject Varglar;
    CampaignManager camp;
	// Use this for initialization
	void Start ()
    {
        GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Player = GameObject.FindGameObjectWithTag ("Player");

		cam = Player.GetComponentInChildren<Camera> ();
		a = Player.GetComponentInChildren<AudioListener> ();

		gm = GameManager.GetComponent<GameManager> ();
		gm.AtivateCinematicMode (cam, a, PlayerStandPoint.transform);
        camp = GameManager.GetComponent<CampaignManager>();
    }
	
    public void StopKnight(){
		KAnim.SetBool ("Iddle", true);
	}

    public void KnightRun()
    {
        KAnim.SetBool("Run", true);
    }

	public void PauseAnim(){
		Cinematic.speed = 0.0f;
		StopKnight ();
		ActivateDialogue ();
	}

	public void ResumeAnim(){
		Cinematic.speed = 1.0f;
	}

	public void ActivateDialogue(){
		DialogueContainer.SetActive (true);
	}

	public void SelfDisable(){
        camp.a.clip = camp.clip[0];
        camp.a.Play();
        camp.CanSpawnEnemies = true;
        Varglar.SetActive (true);
		gameObject.SetActive (false);
        gm.DisableCinematicMode(cam, a);
		Varglar.SetActive (true);

	}
	void Update ()
	{
		// D_ended stops this from repeating every frame after dialogueOver becomes true.
		if (d.dialogueOver && !D_ended) {
			D_ended = true;
			ResumeAnim ();
            KnightRun();
			DialogueContainer.SetActive (false);
		}
	}
}
