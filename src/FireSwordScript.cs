using UnityEngine;

/// <summary>
/// Handles a fire sword whose Fire1 and Fire2 buttons only set animator bools, while its other
/// methods are reached from outside the class, for example by animation events. DealDamage is the
/// melee hit: it spends FirePower, then damages each Enemy-tagged collider and explodes each
/// Barrel-tagged collider within AttackRange of DamagePoint. ShootBomb launches a BombProjectile
/// with a forward force. AttackOver switches back to weapon 0 once FirePower is used up.
/// </summary>
public class FireSwordScript : MonoBehaviour
{
    Animator anim;
    bool AttackInProcess;
    private EnemyHP ehp;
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
    void Start()
    {

        this.GameManager = GameObject.FindGameObjectWithTag("GameManager");
        inv = GameManager.GetComponent<Inventory>();
        Player = GameObject.FindGameObjectWithTag("Player");
        ws = Player.GetComponentInChildren<WeaponSwitch>();
        anim = GetComponent<Animator>();
        woosh = GetComponent<AudioSource>();

    }

    void ShootBomb()

    {
        if (inv.FirePower > 0)

        {
            // The bomb spends the secondary cost, while the melee swing in DealDamage spends the
            // primary cost.
            inv.FirePower = inv.FirePower - Secondary_Attack_EnergySpending;
            BombBullet = Instantiate(BombProjectile, ShootPoint.transform.position, ShootPoint.transform.rotation);

            BombBullet.transform.Rotate(Vector3.up * -90f);

            FireBall_rigidbody = BombBullet.GetComponent<Rigidbody>();

            FireBall_rigidbody.AddForce(ShootPoint.transform.forward * Bomb_Force);

            // Bombs that are still alive are destroyed after 5 seconds.
            Destroy(BombBullet, 5);
        }

    }

    /// <summary>
    /// Plays the blade particles and both audio sources together: the assigned one and the one on
    /// this object.
    /// </summary>
    public void playbladevfx()

    {
        a.Play();
        bladevfx.Play();
        woosh.Play();
    }

    public void AttackOver()

    {


        if (inv.FirePower <= 0)
        {

            ws.WeaponIndex = 0;
            ws.ChangeWeapon(ws.WeaponIndex);
            ws.UpdateHUD();

        }
    }


    public void DealDamage()
    {
        // Like ShootBomb, this only requires positive FirePower before spending, so the value can
        // go negative. With no power left, the swing deals no damage at all.
        if (inv.FirePower > 0)
        {

            inv.FirePower = inv.FirePower - Primary_Attack_EnergySpending;

            Vector3 myposition = DamagePoint.transform.position;



            Collider[] hitColliders = Physics.OverlapSphere(myposition, AttackRange);

            foreach (var hitcollider in hitColliders)

            {
                if (hitcollider.tag == "Enemy")

                {

                    ehp = hitcollider.GetComponent<EnemyHP>();
                    // Damage is applied once per collider found, so an enemy with several
                    // colliders in range is hit several times.
                    ehp.TakeDamage(Weapon_Damage);

                }
                if(hitcollider.tag == "Barrel")
                {
                    ExplosiveBarrel e = hitcollider.GetComponent<ExplosiveBarrel>();
                    e.explode();
                }

            }
        }
    }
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
