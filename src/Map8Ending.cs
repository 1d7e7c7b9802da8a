/*
 * Runs a closing cutscene. Start enters cinematic mode and caches the CampaignManager. CastTroll
 * plays the troll's cast, shows the dialogue and pauses the cinematic. Once the dialogue is over,
 * Update resumes the cinematic and hides the dialogue, only once. LoadFinalScene hands control to
 * the campaign's next scene.
 */
using UnityEngine;

public class Map8Ending : MonoBehaviour
{

    GameObject GameManager;
    GameObject Player;

    Camera cam;
    AudioListener a;

    GameManager gm;

    public GameObject PlayerStandPoint;

    public Animator troll;
    public Animator Cinematic;

    public DialogueDisplay d;
    bool activated;

    public GameObject Dialogue;

    CampaignManager c;

    void Start()
    {
        GameManager = GameObject.FindGameObjectWithTag("GameManager");
        Player = GameObject.FindGameObjectWithTag("Player");

        cam = Player.GetComponentInChildren<Camera>();
        a = Player.GetComponentInChildren<AudioListener>();

        gm = GameManager.GetComponent<GameManager>();
        gm.AtivateCinematicMode(cam, a, PlayerStandPoint.transform);
        c = GameManager.GetComponent<CampaignManager>();
    }

    public void CastTroll(){
        troll.SetBool("cast", true);
		Dialogue.SetActive (true);
		PauseAnimation ();

    }
		
    public void PauseAnimation(){
        Cinematic.speed = 0.0f;
    }

    public void ResumeAnimation()
    {
        Cinematic.speed = 1.0f;
		Dialogue.SetActive (false);
    }

	public void LoadFinalScene(){
		c.LoadNextScene ();
	}


    void Update()
    {
        // activated keeps the resume from firing every frame after the dialogue ends.
        if (d.dialogueOver && !activated)
        {
            activated = true;
            ResumeAnimation();
        }
    }
}
