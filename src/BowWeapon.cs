/*
 * Runs the bow: Fire1 down and up set and clear the Animator's "Attack" bool, and arrows are spent
 * from the Inventory on the GameManager-tagged object. ShootArrow spawns a physics projectile at
 * ShootPoint, pushes it along ShootPoint's forward and destroys it after five seconds. EnableArrow
 * and disableArrow show or hide the nocked Arrow model. When AttackOver finds no arrows left, it
 * hands the player back to weapon 0 through the WeaponSwitch under the Player.
 */
using UnityEngine;

public class BowWeapon : MonoBehaviour 
{
	public GameObject ArrowProjectile;
	public GameObject ShootPoint;
	GameObject FireballBullet;
	public float FireBall_Force;
	private Rigidbody FireBall_rigidbody;
	Animator anim;
	GameObject GameManager;
	Inventory inv;
	public GameObject Arrow;
	GameObject Player;
	WeaponSwitch ws;

		public int Primary_Attack_EnergySpending;
		public int Secondary_Attack_EnergySpending;

		public AudioSource a;

	// Use this for initialization
	void Start () 
	{
		GameManager = GameObject.FindGameObjectWithTag ("GameManager");
		inv = GameManager.GetComponent<Inventory> ();
		Player = GameObject.FindGameObjectWithTag ("Player");
		ws = Player.GetComponentInChildren<WeaponSwitch> ();

		anim = GetComponent<Animator> ();

	}

	void ShootArrow()
	{

		// Only the check for at least one arrow guards the shot, so with 1 arrow and a cost of 3
		// the shot still fires and the count drops to -2.
		if (inv.arrows > 0)
		{
				a.Play();

				inv.arrows = inv.arrows - Primary_Attack_EnergySpending;
				FireballBullet = Instantiate (ArrowProjectile, ShootPoint.transform.position, ShootPoint.transform.rotation);
				// Turns the spawned arrow 90 degrees around its local Y; the force below still
				// follows ShootPoint's forward, not the arrow's new facing.
				FireballBullet.transform.Rotate (Vector3.up * 90.0f);
			
		
			FireBall_rigidbody = FireballBullet.GetComponent<Rigidbody>();
			FireBall_rigidbody.AddForce (ShootPoint.transform.forward * FireBall_Force);
			 
		

			Destroy (FireballBullet, 5.0f);
		} 

	}

	public void AttackOver()
	{
		// Zero or negative counts both fall back to weapon index 0, and the HUD is refreshed so it
		// matches.
		if (inv.arrows <= 0)
		{
			ws.WeaponIndex = 0;
			ws.ChangeWeapon (ws.WeaponIndex);
			ws.UpdateHUD ();
		}
	}

	public void EnableArrow()
	{
		if(inv.arrows>0){
			Arrow.SetActive (true);
		}
	}

	public void disableArrow()
	{
		Arrow.SetActive (false);
	}

	// Update is called once per frame
	void Update () 
	{
		
		// The bool stays true for as long as Fire1 is held and is cleared on release.
		if (Input.GetButtonDown ("Fire1"))
			anim.SetBool ("Attack", true);

		if (Input.GetButtonUp("Fire1"))
		{
			anim.SetBool ("Attack", false);
		
		}
	}
	void FixedUpdate()
	{

	}

}
