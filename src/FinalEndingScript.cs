/*
 * Runs the final cutscene. Start puts the game into cinematic mode using the player's camera and
 * listener, then plays campaign music clip 2. Update hides the dialogue and resumes the cinematic
 * animator once the dialogue reports it is over, and does this only once.
 */
using UnityEngine;

public class FinalEndingScript : MonoBehaviour
{

    GameObject GameManager;
    GameObject Player;

    Camera cam;
    AudioListener a;

    GameManager gm;

    public GameObject PlayerStandPoint;

    public DialogueDisplay d;
    public bool Activated;
    public Animator cinematic;
    public GameObject DialogueCont;
	public CampaignManager c;

	void Start () {
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Player = GameObject.FindGameObjectWithTag("Player");

		cam = Player.GetComponentInChildren<Camera>();
		a = Player.GetComponentInChildren<AudioListener>();

		gm = GameManager.GetComponent<GameManager>();
		gm.AtivateCinematicMode(cam, a, PlayerStandPoint.transform);

		c.a.clip = c.clip[2];
		c.a.Play();
	}

	public void PauseAnim(){
		cinematic.speed = 0.0f;
	}

	public void ResumeAnim(){
		cinematic.speed = 1.0f;
	}

	public void BackToMenu(){
		UnityEngine.SceneManagement.SceneManager.LoadScene ("MainMenu");
	}

	void Update () {
		if (d.dialogueOver && !Activated) {
			Activated = true;
			DialogueCont.SetActive (false);
			ResumeAnim ();
		}
	}
}
