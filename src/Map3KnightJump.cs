/*
 * Plays the Map3 knight-jump cinematic, which CampaignManager.Events activates after stopping all
 * enemies and turning on Flames. Start switches to the given camera and listener with the player
 * at PlayerStandPoint. PlayDust also deals 200 damage to each EnemyHP in e. DisableCinamatic hides
 * the cinematic, restores the camera, shows VarGlar and reactivates the enemies the campaign
 * stopped.
 */
using UnityEngine;

public class Map3KnightJump : MonoBehaviour
{
	public ShakeScriptFallingKnight sk;
	public ParticleSystem dust;
	public ParticleSystem wind;
	public EnemyHP[] e; 

	GameObject GameManager;
	GameManager gm;
	public GameObject PlayerStandPoint;
	public Camera c;
	public AudioListener a;
	public GameObject CinematicObject;
	public GameObject VarGlar;
	public GameObject Flames;
	public CampaignManager campaign;

	// Use this for initialization
	void Start ()
	{
		// Replaces any inspector value with the first ShakeScriptFallingKnight among this object
		// and its children.
		sk = GetComponentInChildren<ShakeScriptFallingKnight> ();
		GameManager = GameObject.FindGameObjectWithTag ("GameManager");
		gm = GameManager.GetComponent<GameManager> ();

		gm.AtivateCinematicMode (c, a, PlayerStandPoint.transform);
	}

	public void ShakeCam()
	{
		sk.shakeflagImpact ();
	}

	public void PlayDust()
	{
		dust.Play ();
		killOrcs ();
	}

	public void PlayWind()
	{
		wind.Play ();
	}

	public void killOrcs()
	{
		
		foreach (EnemyHP a in e)
		{
			a.TakeDamage (200);
		}
	}

	public void DisableCinamatic()
	{
		CinematicObject.SetActive (false);
		gm.DisableCinematicMode (c, a);
		VarGlar.SetActive (true);
		// Relies on CampaignManager.StopAllEnemies having filled its enemy list when this
		// cinematic was started.
		campaign.ResumeAllEnemies ();
	}

	// Update is called once per frame
	void Update ()
	{
		
	}


}
