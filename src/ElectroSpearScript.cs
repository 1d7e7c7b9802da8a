/*
 * Drives a melee weapon that spends thunder energy from the shared Inventory. Update only sets
 * animator flags while Fire1 or Fire2 is held. DealDamage, ShootBomb, playbladevfx and AttackOver
 * are not called from this class and take effect when something invokes them. AttackOver switches
 * back to weapon 0 once the energy has run out.
 */
using UnityEngine;

public class ElectroSpearScript : MonoBehaviour
{


	Animator anim;
	bool AttackInProcess;
	EnemyHP ehp;
	public ParticleSystem bladevfx;
	public float AttackRange;
	public GameObject DamagePoint;

	public int Weapon_Damage;
	AudioSource woosh;

	public GameObject BombProjectile;
	public GameObject ShootPoint;
	GameObject BombBullet;
	public float Bomb_Force;
	Rigidbody FireBall_rigidbody;

	GameObject GameManager;
	Inventory inv;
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
		anim = GetComponent<Animator>();
		woosh = GetComponent<AudioSource>();
	}

	void ShootBomb(){
		// Energy is deducted before the projectile spawns, and the projectile is destroyed 5
		// seconds later whether or not it hits anything.
		if (inv.ThunderPower > 0) {
			inv.ThunderPower = inv.ThunderPower - Secondary_Attack_EnergySpending;
			BombBullet = Instantiate (BombProjectile, ShootPoint.transform.position, ShootPoint.transform.rotation);
			// The spawned object is turned -90 degrees about its own up axis, while the push still
			// uses ShootPoint's forward direction.
			BombBullet.transform.Rotate (Vector3.up * -90);
			FireBall_rigidbody = BombBullet.GetComponent<Rigidbody> ();
			FireBall_rigidbody.AddForce (ShootPoint.transform.forward * Bomb_Force);
			Destroy (BombBullet, 5.0f);
		}
	}

	public void playbladevfx(){
		bladevfx.Play ();
		woosh.Play ();
        a.Play();
	}

	public void AttackOver(){
		// At zero or negative energy the weapon returns to index 0 and the HUD is refreshed to
		// match.
		if (inv.ThunderPower <= 0) {
			ws.WeaponIndex = 0;
			ws.ChangeWeapon (ws.WeaponIndex);
			ws.UpdateHUD ();
		}
	}

	public void DealDamage(){
		if (inv.ThunderPower > 0) {
			inv.ThunderPower = inv.ThunderPower - Primary_Attack_EnergySpending;
			Vector3 pos = DamagePoint.transform.position;
			// Each collider tagged Enemy inside the sphere deals Weapon_Damage to its own EnemyHP,
			// and each collider tagged Barrel explodes.
			Collider[] colliders = Physics.OverlapSphere (pos, AttackRange);

			foreach (Collider hit in colliders) {
				if (hit.tag == "Enemy") {
					ehp = hit.GetComponent<EnemyHP> ();
					ehp.TakeDamage (Weapon_Damage);
				}
				if (hit.tag == "Barrel") {
					ExplosiveBarrel ehp = hit.GetComponent<ExplosiveBarrel> ();
					ehp.explode ();
				}
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (Input.GetButtonDown ("Fire1")) {
			anim.SetBool ("isAttacking", true);
		}

		if (Input.GetButtonUp ("Fire1")) {
			anim.SetBool ("isAttacking", false);
		}

		if (Input.GetButtonDown ("Fire2")) {
			anim.SetBool ("isAttacking2", true);
		}

		if (Input.GetButtonUp ("Fire2")) {
			anim.SetBool ("isAttacking2", false);
		}

	}
}
