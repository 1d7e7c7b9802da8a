/*
 * Drives a poison weapon: Update only sets animator flags from the two fire buttons, while the
 * other methods do the attack work, with DealDamage hitting what lies in a sphere, ShootBomb
 * throwing a projectile, playbladevfx playing effects and AttackOver swapping weapons once poison
 * is gone. Both attacks draw on the shared PoisonPower in the Inventory found on the
 * GameManager-tagged object.
 */
using UnityEngine;

public class PoisonAlberdScript : MonoBehaviour
{
   
    Animator anim;
    private bool AttackInProcess;
    EnemyHP ehp;
    public ParticleSystem bladevfx;

    public float AttackRange;
    public GameObject DamagePoint;
    public int Weapon_Damage;
    private AudioSource woosh;

    /*FIREBALL*/
    public GameObject BombProjectile;
    public GameObject ShootPoint;
    private GameObject BombBullet;
    public float Bomb_Force;
    private Rigidbody FireBall_rigidbody;


    private GameObject GameManager;
    private Inventory inv;
    private GameObject Player;
    private WeaponSwitch ws;

    public int Primary_Attack_EnergySpending;
    public int Secondary_Attack_EnergySpending;

    void Start()
    {
        // Needs objects tagged GameManager and Player, carrying an Inventory and a child
        // WeaponSwitch, to exist when this starts.
        this.GameManager = GameObject.FindGameObjectWithTag("GameManager");
        this.inv = this.GameManager.GetComponent<Inventory>();
        this.Player = GameObject.FindGameObjectWithTag("Player");
        this.ws = Player.GetComponentInChildren<WeaponSwitch>();

        this.anim = GetComponent<Animator>();
        this.woosh = GetComponent<AudioSource>();
    }

    void ShootBomb()
    {
        // Only some power must be left: with 3 left and a cost of 10 the shot still fires and
        // power falls to -7.
        if (inv.PoisonPower > 0)
        {
            //Spend Poison
            inv.PoisonPower -= Secondary_Attack_EnergySpending;


            //Spawn FireBall
            BombBullet = Instantiate(BombProjectile, ShootPoint.transform.position, ShootPoint.transform.rotation);
            // Turns the bomb a quarter turn about its up axis; the push still follows ShootPoint's
            // forward, not the bomb's new facing.
            BombBullet.transform.Rotate(Vector3.up * -90);
            FireBall_rigidbody = BombBullet.GetComponent<Rigidbody>();
            FireBall_rigidbody.AddForce(ShootPoint.transform.forward * Bomb_Force);

            //Destroy FireBall
            Destroy(BombBullet, 5.0f);
        }
    }

    public void playbladevfx()
    {
        bladevfx.Play();
        woosh.Play();
    }

    public void AttackOver()
    {
        // Uses <= 0 because spending can take power below zero; switching to index 0 is followed
        // by a HUD refresh.
        if (inv.PoisonPower <= 0)
        {
            ws.WeaponIndex = 0;
            ws.ChangeWeapon(ws.WeaponIndex);
            ws.UpdateHUD();
        }
    }

    public void DealDamage()
    {
        if (inv.PoisonPower > 0)
        {
            //Spend Poison
            inv.PoisonPower -= Primary_Attack_EnergySpending;

            Vector3 DamagePosition = DamagePoint.transform.position;

            // Every collider in the sphere is handled separately, so an enemy with two
            // Enemy-tagged colliders takes the damage twice.
            Collider[] colliders = Physics.OverlapSphere(DamagePosition, AttackRange);

            
            foreach (Collider nearby in colliders)
            {
            
                if(nearby.tag == "Enemy")
                {
                    ehp = nearby.GetComponent<EnemyHP>();
                    ehp.TakeDamage(Weapon_Damage);

                }
                
                if(nearby.tag == "Barrel")
                {
                    ExplosiveBarrel b = nearby.GetComponent<ExplosiveBarrel>();
                    b.explode();
                }

            }
                
            }
            
        }
    

    // Update is called once per frame
    void Update()
    {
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
