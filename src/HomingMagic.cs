/*
 * Steers a homing magic projectile with a NavMeshAgent. Each physics step it heads for the player,
 * or for the object named FINAL_BOSS once reversed is set from outside. On contact it explodes
 * once, hurting the player for Damage or, only when reversed, an Enemy-tagged object for a fixed
 * 10. The explosion particles are detached and kept for 3 seconds while the projectile is
 * destroyed.
 */
using System.Collections;using System.Collections.Generic;using UnityEngine;using UnityEngine.AI;

public class HomingMagic : MonoBehaviour
{
    GameObject Player;
    Transform t;
    public int Damage;
    bool Activated;
    NavMeshAgent agent;
    PlayerHP hp;
    EnemyHP ehp;
    [HideInInspector]
    public bool reversed;
    GameObject boss;
    Transform bossT;
    public ParticleSystem vfxExp;
    private void Awake()

    {
    }

    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        
        Player = GameObject.FindGameObjectWithTag("Player");
        t = Player.transform;
        boss = GameObject.Find("FINAL_BOSS");
        bossT = boss.transform;
    }

    public void ChasePlayer(Transform target)
    {
        agent.SetDestination(target.transform.position);

    }

    public void ChaseBoss(Transform target)
    {
        if (target.gameObject.activeSelf)
        {
            agent.SetDestination(bossT.transform.position);
        }

        else
        {
            // If the boss has been deactivated, the reversed projectile hides itself instead of
            // chasing.
            gameObject.SetActive(false);
        }

    }


    void OnCollisionEnter(Collision other)

    {
        if (other.gameObject.tag == "Player" && !Activated)

        {
            
            // Activated keeps a second collision before Destroy takes effect from dealing damage
            // again.
            Activated = true;
            hp = other.gameObject.GetComponent<PlayerHP>();
            hp.TakeDamage(Damage);
            vfxExp.Play();
            vfxExp.transform.parent = null;
            Destroy(vfxExp.gameObject, 3);
            Destroy(gameObject);

        }

        if(other.gameObject.tag == "Enemy" && reversed && !Activated)

        {
            Activated = true;
            ehp = other.gameObject.GetComponent<EnemyHP>();
            ehp.TakeDamage(10);
            vfxExp.Play();
            vfxExp.transform.parent = null;
            Destroy(vfxExp.gameObject, 3);
            Destroy(gameObject);
        }
    }

    void FixedUpdate()
    {
        if (!reversed)
        {
            ChasePlayer(t);
        }

        else
        {
            ChaseBoss(bossT);
        }
    }
}
