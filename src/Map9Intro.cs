/*
 * Runs the final boss intro. Start enters cinematic mode, and Update resumes the cinematic
 * animator the first time the dialogue reports it is over. SelfDisable plays campaign clip 0,
 * activates the final boss and its canvas, deactivates this object and leaves cinematic mode.
 */
using UnityEngine;

public class Map9Intro : MonoBehaviour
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
    public GameObject FinalBoss;
    public GameObject FinalBossCanvas;

    public CampaignManager c;
    void Start ()
    {
        GameManager = GameObject.FindGameObjectWithTag("GameManager");
        Player = GameObject.FindGameObjectWithTag("Player");

        cam = Player.GetComponentInChildren<Camera>();
        a = Player.GetComponentInChildren<AudioListener>();

        gm = GameManager.GetComponent<GameManager>();
        gm.AtivateCinematicMode(cam, a, PlayerStandPoint.transform);
        // Replaces any inspector-assigned c with the GameManager's CampaignManager, which
        // SelfDisable uses for the music.
        c = GameManager.GetComponent<CampaignManager>();
    }

    public void PauseAnimation(){
        cinematic.speed = 0.0f;
    }

    public void ResumeAnimation()
    {
        cinematic.speed = 1.0f;
    }

    public void SelfDisable(){
        c.a.clip = c.clip[0];
        c.a.Play();
        FinalBoss.SetActive(true);
        FinalBossCanvas.SetActive(true);
        gameObject.SetActive(false);
        gm.DisableCinematicMode(cam, a);


    }
	void Update ()
    {
		if (d.dialogueOver && !Activated) {
            Activated = true;
            ResumeAnimation();
        }
	}
}
