/*
 * Drives a staff weapon. Fire1 and Fire2 only set animator bools, while ShootFireball,
 * ShootTripleFireBall and AttackOver are reached from outside this class, for example by animation
 * events. Each shot spends WandPower from the Inventory on the GameManager object and launches
 * rigidbody projectiles with a forward force. When AttackOver finds the power spent, it switches
 * the player back to weapon index 0 and refreshes the HUD.
 */
using UnityEngine;

public class FireStaff : MonoBehaviour
{
    public GameObject FireballProjectile;
    public GameObject[] ShootPoint;
    GameObject FireballBullet;
    public float FireBall_Force;
    Rigidbody FireBall_rigidbody;
    Animator anim;
    GameObject GameManager;
    Inventory inv;
    GameObject Player;
    WeaponSwitch ws;
    public int Primary_Attack_EnergySpending;
    public int Secondary_Attack_EnergySpending;
    public bool sf;
    void Start()
    {

        this.GameManager = GameObject.FindGameObjectWithTag("GameManager");
        inv = GameManager.GetComponent<Inventory>();
        Player = GameObject.FindGameObjectWithTag("Player");
        ws = Player.GetComponentInChildren<WeaponSwitch>();
        anim = GetComponent<Animator>();
    }

    void ShootFireball()

    {
        // This only checks that some power remains, so WandPower can go negative: with 1 left and
        // a cost of 3 it becomes -2.
        if (inv.WandPower > 0)

        {
            inv.WandPower = inv.WandPower - Primary_Attack_EnergySpending;
            // The single shot uses ShootPoint[1], so the array needs at least two entries.
            FireballBullet = Instantiate(FireballProjectile, ShootPoint[1].transform.position, ShootPoint[1].transform.rotation);

            // The projectile is turned -90 degrees about its up axis, but the force below follows
            // the shoot point's forward, not the projectile's.
            FireballBullet.transform.Rotate(Vector3.up * -90f);

            FireBall_rigidbody = FireballBullet.GetComponent<Rigidbody>();

            FireBall_rigidbody.AddForce(ShootPoint[1].transform.forward * FireBall_Force);

            // Each projectile is destroyed after 5 seconds if nothing removes it first.
            Destroy(FireballBullet, 5);
        }
    }

    void ShootTripleFireBall()
    {
        
        // The threshold of more than 2 is separate from the amount spent, which is
        // Secondary_Attack_EnergySpending. One projectile is fired per ShootPoint entry.
        if (inv.WandPower > 2)

        {
            inv.WandPower = inv.WandPower - Secondary_Attack_EnergySpending;

            foreach (GameObject sp in ShootPoint)
            {

                FireballBullet = Instantiate(FireballProjectile, sp.transform.position, sp.transform.rotation);

                FireballBullet.transform.Rotate(Vector3.up * -90f);

                FireBall_rigidbody = FireballBullet.GetComponent<Rigidbody>();

                FireBall_rigidbody.AddForce(sp.transform.forward * FireBall_Force);

                Destroy(FireballBullet, 5);

            }
        }
    }
    public void AttackOver()

    {


        if (inv.WandPower <= 0)
        {

            ws.WeaponIndex = 0;
            ws.ChangeWeapon(ws.WeaponIndex);
            ws.UpdateHUD();

        }
    }
    void Update()
    {
        if (Input.GetButtonDown("Fire1"))

        {
            anim.SetBool("Attack", true);

        }

        if (Input.GetButtonUp("Fire1"))

        {
            anim.SetBool("Attack", false);

        }
        if (Input.GetButtonDown("Fire2"))

        {
            sf = true;
            anim.SetBool("Attack2", true);

        }
        if (Input.GetButtonUp("Fire2"))

        {
            anim.SetBool("Attack2", false);

        }
    }
}
