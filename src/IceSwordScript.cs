/*
 * Drives an ice weapon. Update copies the Fire1 and Fire2 buttons into the animator's isAttacking
 * and isAttacking2 flags. The public methods melee-hit, play the blade effect and hand the weapon
 * back. ShootBomb launches a projectile. The melee hit and the projectile both draw from the
 * shared Inventory's IcePower, found on the GameManager-tagged object in Start. AttackOver sets
 * WeaponSwitch back to index 0 once that power is spent. Start must run before any of these
 * methods, since they read inv or ws.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class IceSwordScript : MonoBehaviour
{
    Animator anim;
    bool AttackInProcess = false;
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
    public int Primary_Attack_EnergySpending;
    public int Secondary_Attack_EnergySpending;
    GameObject Player;
    WeaponSwitch ws;
    void Start()
    {
        //Find the Weapon Switch Script
        //Find GameManager
        GameManager = GameObject.FindGameObjectWithTag("GameManager");
        inv = GameManager.GetComponent<Inventory>();
        Player = GameObject.FindGameObjectWithTag("Player");
        ws = Player.GetComponentInChildren<WeaponSwitch>();
        anim = GetComponent<Animator>();
        woosh = GetComponent<AudioSource>();
    }


    void ShootBomb()
    {
        // Firing needs only a positive IcePower, not the full cost. With 3 left and a cost of 10
        // the bomb still fires and IcePower drops to -7.
        if(inv.IcePower > 0)
        {
            //Remove ammo from Inventory
            inv.IcePower -= Secondary_Attack_EnergySpending;
            BombBullet = Instantiate(BombProjectile, ShootPoint.transform.position, ShootPoint.transform.rotation);
            //Set the bullet facing the correct way as it sometimes spawns rotated wrong from manually transfoirming it, this FIXS it
            BombBullet.transform.Rotate(Vector3.up * -90f);
            FireBall_rigidbody = BombBullet.GetComponent<Rigidbody>();
            // The push follows ShootPoint's forward axis, not the bomb's turned one, so the -90
            // degree turn changes only how the bomb looks. The bomb is destroyed after 5 seconds
            // whether or not it hit anything.
            FireBall_rigidbody.AddForce(ShootPoint.transform.forward * Bomb_Force);
            Destroy(BombBullet, 5f);
        }
    }
    public void playbladevfx()
    {
        bladevfx.Play();
        woosh.Play();
    }
    public void AttackOver () //Switch out of weapon into default
    {
        // The weapon resets to slot 0 only when power is at or below zero, so a partly used weapon
        // stays equipped. The HUD is refreshed after the change so it shows the new weapon.
        if (inv.IcePower <= 0)
        {
            ws.WeaponIndex = 0;
            ws.ChangeWeapon(ws.WeaponIndex);
            ws.UpdateHUD();
        }
    }
    public void DealDamage()
    {
        if(inv.IcePower > 0)
        {
            //Remove ammo from Inventory
            inv.IcePower -= Primary_Attack_EnergySpending;
            Vector3 Pos = DamagePoint.transform.position;
            // Every collider within AttackRange of DamagePoint is visited: enemies take
            // Weapon_Damage and barrels explode. Power is spent once per call, even when nothing
            // is hit.
            Collider[] hitColliders = Physics.OverlapSphere(Pos, AttackRange);
            foreach (var hitCollider in hitColliders)
            {
                if (hitCollider.tag == "Enemy")
                {
                    ehp = hitCollider.GetComponent<EnemyHP>();
                    ehp.TakeDamage(Weapon_Damage);
                }
                if (hitCollider.tag == "Barrel")
                {
                    ExplosiveBarrel EXP = hitCollider.GetComponent<ExplosiveBarrel>();
                    EXP.explode();
                }
            }
        }
        
    }


    // Update is called once per frame
    void Update()
    {
        // Each press and release only toggles an animator flag. The animator decides when an
        // attack actually plays.
        if (Input.GetButtonDown("Fire1"))
        {
            anim.SetBool("isAttacking", true);
        }
        if (Input.GetButtonUp("Fire1"))
        {
            anim.SetBool("isAttacking", false);
        }
        if (Input.GetButtonDown("Fire2"))
        {
            anim.SetBool("isAttacking2", true);
        }
        if (Input.GetButtonUp("Fire2"))
        {
            anim.SetBool("isAttacking2", false);
        }
    }
}
