/*
 * Player bomb launcher. Pressing Fire1 sets the "Attack" animator flag and releasing it clears the
 * flag. ShootBomb spends bombs from the GameManager's Inventory, and AttackOver switches back to
 * the first weapon once bombs run out. Start needs objects tagged "GameManager" (with Inventory)
 * and "Player" (with a WeaponSwitch in its children).
 */
using UnityEngine;

public class BombWeapon : MonoBehaviour
{

    public GameObject BombProjectile; // Bullet Prefabs
    public GameObject ShootPoint; // Bullet start Position
    GameObject BombBullet;
    public float Bomb_Force; // Bullet Shot Force
    Rigidbody FireBall_rigidbody; // Use RigidBody
    Animator anim;
    GameObject GameManager;
    Inventory inv;
    GameObject Player;
    WeaponSwitch ws;
    public int Primary_Attack_EnergySpending;
    public int Secondary_Attack_EnergySpending;
    void Start()
    {
        GameManager = GameObject.FindGameObjectWithTag("GameManager");
        inv = GameManager.GetComponent<Inventory>();
        Player = GameObject.FindGameObjectWithTag("Player");
        ws = Player.GetComponentInChildren<WeaponSwitch>();
        anim = GetComponent<Animator>();
    }
    /// <summary>
    /// When the count is zero or below, WeaponIndex is set to 0, that weapon is equipped and the
    /// HUD is refreshed.
    /// </summary>
    public void AttackOver()
    {
        if (inv.bombs <= 0)
        {
            ws.WeaponIndex = 0;
            ws.ChangeWeapon(ws.WeaponIndex);
            ws.UpdateHUD();
        }
    }
    private void ShootBomb()
    {
        // Only bombs > 0 is checked before subtracting Primary_Attack_EnergySpending. With a cost
        // of 2 and 1 bomb left, the count becomes -1, which AttackOver's <= 0 test still catches.
        if (inv.bombs > 0)
        {
            inv.bombs -= Primary_Attack_EnergySpending;

            BombBullet = Instantiate(BombProjectile, ShootPoint.transform.position, ShootPoint.transform.rotation);
            // The -90 degree yaw turns only the bomb model. The launch force below follows
            // ShootPoint's forward, not the bomb's.
            BombBullet.transform.Rotate(Vector3.up * -90);
            FireBall_rigidbody = BombBullet.GetComponent<Rigidbody>();
            FireBall_rigidbody.AddForce(ShootPoint.transform.forward * Bomb_Force);
            // Every spawned bomb is removed after five seconds, whether or not it has collided.
            Destroy(BombBullet, 5);
        }
    }


    void Update()
    {
        //Shoot Bullet
        if (Input.GetButtonDown("Fire1"))
        {
            anim.SetBool("Attack", true);

        }
        if (Input.GetButtonUp("Fire1"))
        {
            anim.SetBool("Attack", false);

        }
    }
}
