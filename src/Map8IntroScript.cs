/*
 * Starts a cutscene in which allied NavMesh agents walk to their targets. Start enters cinematic
 * mode, sends each grunt on its way and plays campaign clip 2. DisableKnights deactivates the
 * knight objects, then SelfDisable hides this object and activates the Ending object.
 */
using UnityEngine;
using UnityEngine.AI;

public class Map8IntroScript : MonoBehaviour
{
    public NavMeshAgent[] grunts;
    public Transform[] targets;

    public GameObject[] GruntsGG;

    GameObject GameManager;
    GameObject Player;

    Camera cam;
    AudioListener a;

    GameManager gm;

    public GameObject PlayerStandPoint;

    public GameObject Ending;

    public CampaignManager c;

    void Start()
    {
        GameManager = GameObject.FindGameObjectWithTag("GameManager");
        Player = GameObject.FindGameObjectWithTag("Player");

        cam = Player.GetComponentInChildren<Camera>();
        a = Player.GetComponentInChildren<AudioListener>();

        gm = GameManager.GetComponent<GameManager>();
        gm.AtivateCinematicMode(cam, a, PlayerStandPoint.transform);
        SendGrunts();

        c = GameManager.GetComponent<CampaignManager>();
        // c is public, but here it is overwritten with the GameManager's CampaignManager before
        // the clip is set.
        c.a.clip = c.clip[2];
        c.a.Play();
    }

    public void SendGrunts(){
        int i = 0;
        // grunts and targets are paired by index, so targets needs at least as many entries as
        // grunts; for example, the third agent goes to targets[2].
        foreach (NavMeshAgent gr in grunts)
        {
            MoveGrunt(gr, targets[i]);
            i++;
        }
    }

    public void MoveGrunt(NavMeshAgent gr, Transform target)
    {
        gr.SetDestination(target.position);
    }

    public void SelfDisable(){
		gameObject.SetActive (false);
		Ending.SetActive (true);
    }

	public void DisableKnights(){
		foreach (GameObject Knights in GruntsGG) {
			Knights.SetActive (false);
		}
		SelfDisable ();
	}

    void Update()
    {
        
    }
}
