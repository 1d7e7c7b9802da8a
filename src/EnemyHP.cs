/*
 * Tracks an enemy's hit points and reacts to damage with hit effects, the crosshair hit marker,
 * gore for ordinary orcs, and kill counting. Type is the EnemyType name as a string and selects
 * behavior: DUMMY deactivates on any hit, MAGIC_BALL reverses its homing, and types other than
 * BOAR, GOLEM, SHAMAN, BOSS and DUMMY can be dismembered. TakeDamage is the entry point. It feeds
 * the GameManager and CampaignManager counters and calls Achievements on the first hit that brings
 * HP to zero.
 */
using UnityEngine;

public class EnemyHP : MonoBehaviour
{
    public int HP;
    public ParticleSystem hitvfx;
    AudioSource a;

	public GameObject GoreMesh;
	SkinnedMeshRenderer sk;
	public GameObject[] clubs;
	public GameObject ImpulsePoint;

	public float Gore_Impulse_Force_Weak;
	public float Gore_Impulse_Force_Strong;
	public float Gore_Impulse_Radius;

	public AudioClip Hit_Clip;
	public AudioClip Dismember_Clip;
	public AudioClip Dismember_Clip2;

	int Rd_random;

	public bool GoreActivated;
	GameManager gm;
	MaterialRandomizer mr;
	bool AchievementActivated;
	bool forceActivated;

	public Collider col;
	public EnemyType MyType;
	string Type;

	Animator CrossHairMarker;

	public bool ORC_ENEMY;

	GenericOrcAI orcai;
	[HideInInspector]public int FullHP;

	GameObject HitMarker;

	CampaignManager c;
    // On Start
	void Start()
	{
        GameObject GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Type = MyType.ToString();
		// Only these orc-like types fetch a MaterialRandomizer; for the others mr stays null,
		// which Achievements checks.
		if (Type != "BOAR" && Type != "GOLEM" && Type != "SHAMAN" && Type != "BOSS" && Type != "DUMMY"  )
		mr = GetComponent<MaterialRandomizer>();

		c = GameManager.GetComponent<CampaignManager> ();
		GameObject Player = GameObject.FindWithTag("Player");
		Collider col2 = Player.GetComponent<Collider>();
		col = GetComponent<Collider>();
		// Keeps this enemy's collider from physically pushing against the player's.
		Physics.IgnoreCollision(col, col2);
		HitMarker = GameObject.FindGameObjectWithTag ("H_Marker");

		gm = GameManager.GetComponent<GameManager> ();

		if(!gm.CinematicMode)
		CrossHairMarker = HitMarker.GetComponent<Animator> ();

		a = GetComponent<AudioSource>();
		sk = GetComponentInChildren<SkinnedMeshRenderer> ();

		// Picks once, 0 or 1, which of the two dismember clips this enemy will use.
		Rd_random = Random.Range (0, 2);

		if (Type == "BOSS")
        {
			// FullHP is recorded only for bosses, from the HP they start with.
			FullHP = HP;
		}

		orcai = GetComponent<GenericOrcAI> ();
	}

	public void TakeDamage(int damage)
	{
		if (Type == "DUMMY") {
			print ("hit dummy");
			gameObject.SetActive (false);
		}

		if (Type == "MAGIC_BALL") {
			print ("HitMagicBall");
			HomingMagic hm = GetComponent<HomingMagic> ();
			hm.reversed = true;
		}

		// Hits on an enemy already at or below zero are ignored, so gore and kills come only from
		// the hit that crosses zero: HP 10 taking 70 damage ends at -60.
		if (HP>0) {
			gm.DamageInflicted = gm.DamageInflicted + damage;
			HP = HP - damage;

			if (!gm.CinematicMode) {
				if(HitMarker == null){
					HitMarker = GameObject.FindGameObjectWithTag("H_Marker");
					CrossHairMarker = HitMarker.GetComponent<Animator>();
				}
				CrossHairMarker.SetTrigger ("hit");
			}
			hitvfx.Play ();
			a.clip = Hit_Clip;
			a.Play ();

			if (HP <= 0 && orcai != null) {
				orcai.QuickDeFreeze ();
			}

			if (Type != "BOAR" && Type != "GOLEM" && Type != "SHAMAN" && Type != "BOSS" && Type !="DUMMY") {
				// Both thresholds can fire on the same hit. At -60 the strong block runs first and
				// force applies its impulse; the weak block's force call then does nothing, and
				// only the weak block plays the dismember sound.
				if (HP < -50) {
					GoreActivated = true;
					foreach (GameObject club in clubs) {
						club.SetActive (false);
					}

					sk.enabled = false;

					GoreMesh.SetActive (true);
					force (Gore_Impulse_Force_Strong);
				}

				if (HP < -20) {
					GoreActivated = true;
					PlayDismemberSound ();
					foreach (GameObject club in clubs) {
						club.SetActive (false);
					}

					sk.enabled = false;

					GoreMesh.SetActive (true);
					force (Gore_Impulse_Force_Weak);
				}

			}

			if (HP <= 0 && !AchievementActivated) {

				// ORC_DUMMY kills count for the game manager but not for the campaign.
				if (c != null && Type != "ORC_DUMMY")
				{
					c.Killed_Enemies++;
				}
				gm.KillCount++;
				AchievementActivated = true;
				Achievements ();
			}

		}



	}

	void PlayDismemberSound(){
		switch (Rd_random) {
		case 0:
			a.clip = Dismember_Clip;
			a.Play ();
			break;
		case 1:
			a.clip = Dismember_Clip2;
			a.Play ();
			break;
		default:
			break;
		}
	}

	void force(float force){
		if (!forceActivated) {
			forceActivated = true;
			// Runs at most once per enemy and adds 9 to the body part counter.
			gm.BodypartsCounter = gm.BodypartsCounter + 9;
			Vector3 pos = ImpulsePoint.transform.position;
			Collider[] colliders = Physics.OverlapSphere (pos, Gore_Impulse_Radius);
			foreach(Collider n in colliders)
			{
				Rigidbody rb = n.GetComponent<Rigidbody>();
				if (rb != null)
				{
					// Pushes every rigidbody within the radius, with an upward modifier of 1.
					rb.AddExplosionForce(force, pos, Gore_Impulse_Radius, 1.0f);
				}
			}
		}
	}

	void Achievements(){
		gm.stat.m_gameKilledEnemies++;

		if (Type != "BOAR" && Type != "GOLEM" && Type != "SHAMAN" && mr != null) {
			// randomMat 1, and any value outside 0 to 4, adds to no specific orc counter.
			switch (mr.randomMat) {
			case 0:
				gm.stat.m_gameKilledIceOrcs++;
				break;
			case 1:
				break;
			case 2:
				gm.stat.m_gameKilledSavageOrcs++;
				break;
			case 3:
				gm.stat.m_gameKilledFireOrcs++;
				break;
			case 4:
				gm.stat.m_gameKilledStoneOrcs++;
				break;
			}
		}
	}

	// Update is called once per frame
	void Update()
	{

	}
}
