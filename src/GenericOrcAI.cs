/*
 * Controls an orc enemy whose chasing, attacking and dying are carried out by the shared
 * AIManager. Once a second, UpdateTarget picks the nearest Player- or Grunt-tagged object. Update
 * chases that target while no attack runs, starts an attack at close range and hands death to the
 * manager at zero HP. AttackEnded re-enables chasing and is reached from outside, for example by
 * animation events. GetSlow freezes the orc for 8 seconds, and QuickDeFreeze ends that early.
 */
using System.Collections;using System.Collections.Generic;using System;using UnityEngine;using UnityEngine.AI;

public class GenericOrcAI : MonoBehaviour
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
    int randomStep;
    public AudioClip[] clips;
    bool Frozen;
    float PreviousSpeed;
    public ParticleSystem FrostSmoke;
    public GameObject Ice;
    GameObject[] Enemies;
    GameObject[] Grunts;
    GameObject ClosestEnemy;
    
    void Start()
    {
        this.GameManager = GameObject.FindGameObjectWithTag("GameManager");
        a = GetComponentInChildren<AudioSource>();
        ehp = GetComponent<EnemyHP>();
        ai = GameManager.GetComponent<AIManager>();
        coli = GetComponent<Collider>();
        md = GetComponentInChildren<DetectionScript>();
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        PreviousSpeed = agent.speed;
        // The first search runs after 1 second, so ClosestEnemy stays null until then; the attack
        // branch in Update checks for that.
        InvokeRepeating("UpdateTarget", 1f, 1f);
    }


    void UpdateTarget()
    {
        Enemies = GameObject.FindGameObjectsWithTag("Player");
        int x = Enemies.Length;

        Grunts = GameObject.FindGameObjectsWithTag("Grunt");
        // Players are copied first and grunts are appended from index x: 1 player and 3 grunts
        // give a 4-slot array with the grunts at 1 to 3.
        Array.Resize(ref Enemies, Enemies.Length + Grunts.Length);

        foreach (var i in Grunts)
        {
            Enemies[x] = i;
            x++;
        }

        // With no candidates the loop does nothing, and ClosestEnemy keeps its previous value.
        float shortestDistance = Mathf.Infinity;
        
        foreach (var i in Enemies)
        {
            float distance = Vector3.Distance(transform.position, i.transform.position);
            if (distance < shortestDistance)
            {
                shortestDistance = distance;
                ClosestEnemy = i;
            }
        }


        
    }

    public void InflictDamage()
    {
        ai.DoDmg(md, Main_Attack_Damage, ClosestEnemy);
    }

    public void StepSound()
    {
        // Integer Random.Range excludes the upper bound, so indices 0 to 5 are picked and clips
        // needs at least six entries.
        randomStep = UnityEngine.Random.Range(0, 6);
        a.clip = clips[randomStep];
        a.PlayOneShot(clips[randomStep]);
    }

    public void AttackEnded()
    {
        print("Attack Ended");
        AttackOver = true;
        ai.AttackOver(agent, anim);
    }
    public void AttackStart()
    {
        
    }
    
    public void GetSlow()
    {
        // The Frozen flag keeps a second slow from restarting the 8 second timer while one is
        // already running.
        if (!Frozen)
        {
            Frozen = true;
            StartCoroutine("SlowDown");
        }
    }

    public IEnumerator SlowDown()
    {
        agent.speed  = 0;
        anim.speed = 0;
        Ice.SetActive(true);
        
        yield return new WaitForSeconds(8);
        anim.speed = 1;
        Ice.SetActive(false);
        agent.speed = PreviousSpeed;
        Frozen = false;
    }

    public void QuickDeFreeze()
    {
        StopCoroutine("SlowDown");
        Frozen = false;
        anim.speed = 1;
        Ice.SetActive(false);
        agent.speed = PreviousSpeed;
    }

    void Update()

    {
        if (AttackOver)
        {
            ai.ChasePlayer(agent, anim, ClosestEnemy);
        }


        if (md.CloseRange && AttackOver && ClosestEnemy != null)

        {
            ai.AttackPlayer(agent, anim, gameObject, Frozen, ClosestEnemy);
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
