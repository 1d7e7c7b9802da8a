/*
 * Controls a golem enemy through the shared AIManager. Unlike the orc, it always targets the
 * manager's PlayerCD object instead of searching for the nearest target. Update chases while no
 * attack runs, starts one when the detection child reports close range and hands death to the
 * manager at zero HP. Attack sounds use clip 0 and play only while the player is alive, and steps
 * use clip 1.
 */
using System.Collections;using System.Collections.Generic;using UnityEngine;using UnityEngine.AI;

public class GolemAI : MonoBehaviour
{
    Collider coli;
    private EnemyHP ehp;
    DetectionScript md;
    Animator anim;
    NavMeshAgent agent;
    public bool AttackOver = true;
    AIManager ai;
    GameObject GameManager;
    bool EnemyDetected;
    public int Main_Attack_Damage;
    AudioSource a;
    public AudioClip[] clip;
    PlayerHP php;
    void Start()
    {
        this.GameManager = GameObject.FindGameObjectWithTag("GameManager");
        a = GetComponent<AudioSource>();
        ehp = GetComponent<EnemyHP>();
        ai = GameManager.GetComponent<AIManager>();
        coli = GetComponent<Collider>();
        md = GetComponentInChildren<DetectionScript>();
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        GameObject p = GameObject.FindGameObjectWithTag("Player");
        php = p.GetComponent<PlayerHP>();
    }


    public void InflictDamage()
    {
        ai.DoDmgGolem(md, Main_Attack_Damage);
        ai.GolemImpactForce(gameObject);
    }

    public void AttackEnded()
    {
        ai.AttackOver(agent, anim);
        AttackOver = true;

    }

    public void AttackSound()
    {
        if (php.alive)

        {
            a.PlayOneShot(clip[0]);
        }
    }

    public void StepSound()
    {
        a.PlayOneShot(clip[1]);

    }

    void Update()

    {
        if (AttackOver)
        {
            ai.ChasePlayer(agent, anim, ai.PlayerCD.gameObject);
        }

        if (md.CloseRange && AttackOver)

        {
            // Frozen is always passed as false, since the golem has no slow state.
            ai.AttackPlayer(agent, anim, gameObject, false, ai.PlayerCD.gameObject);
            AttackOver = false;
        }

        else if (AttackOver)
        {
            agent.enabled = true;
        }

        if (ehp.HP <= 0)
        {
            ai.die(coli, agent, anim, gameObject);
        }

    }
}
