/*
 * Runs a boss intro cutscene. Start enters cinematic mode and lights the flame particle systems
 * one at a time, 0.05 seconds apart. PauseAnim freezes the cinematic, opens the dialogue and idles
 * the druid; when the dialogue is over, Update resumes the cinematic, which also hides the
 * dialogue. SelfDisable hands over to the fight: it plays campaign clip 0, activates the boss
 * golem, its canvas and the fire, deactivates this object and ends cinematic mode.
 */
using UnityEngine;
using System.Collections;

public class Map7Intro : MonoBehaviour
{
    GameManager gm;
	public Animator KAnim, Cinematic, DruidAnim;
    GameObject GameManager;

	Camera cam;
	AudioListener a;

	public GameObject PlayerStandPoint;
	GameObject Player;

	public GameObject DialogueContainer;
	public DialogueDisplay d;
	bool D_ended;

	public ParticleSystem[] flames;
	CampaignManager camp;

	public Animator Golem;
	public ParticleSystem Poof;
	public GameObject BossGolem;
	public GameObject BossGolemCanvas;
	public GameObject Fire;
	// Use this for initialization
	void Start ()
    {
        GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Player = GameObject.FindGameObjectWithTag ("Player");

		cam = Player.GetComponentInChildren<Camera> ();
		a = Player.GetComponentInChildren<AudioListener> ();

		gm = GameManager.GetComponent<GameManager> ();
		gm.AtivateCinematicMode (cam, a, PlayerStandPoint.transform);
		// With ten flames, the last one starts about 0.5 seconds after Start.
		StartCoroutine ("startFlames");
        camp = GameManager.GetComponent<CampaignManager>();

    }

	public IEnumerator startFlames(){
		foreach (ParticleSystem p in flames) {
			yield return new WaitForSeconds (0.05f);
			p.Play ();
		}
	}

    public void StopKnight(){
		KAnim.SetBool ("Iddle", true);
	}

	public void GolemTaunt(){
		Golem.SetBool ("Taunt", true);
	}

	public void PlayPoof(){
		Poof.Play ();
	}

	public void PauseAnim(){
		Cinematic.speed = 0.0f;
		ActivateDialogue ();
		StopDruid ();
	}

	public void ResumeAnim(){
		Cinematic.speed = 1.0f;
		DialogueContainer.SetActive (false);
	}

	public void StopDruid(){
		DruidAnim.SetBool ("Iddle", true);
	}

	public void ActivateDialogue(){
		DialogueContainer.SetActive (true);
	}

	public void SelfDisable(){
        camp.a.clip = camp.clip[0];
        camp.a.Play();
        BossGolem.SetActive (true);
		BossGolemCanvas.SetActive(true);
		Fire.SetActive (true);
		gameObject.SetActive (false);
        gm.DisableCinematicMode(cam, a);
    }
	void Update ()
	{
		// D_ended lets the resume run only once.
		if (d.dialogueOver && !D_ended) {
			D_ended = true;
			ResumeAnim ();
		}
	}
}
