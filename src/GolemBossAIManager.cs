/*
 * Golem-specific helper that sits on the boss itself. Each physics step it turns the boss's
 * EnemyHP into a percentage for a slider. It chooses one of three attack animations, with odds
 * that change at half health. It damages the cached player for melee hits and area explosions.
 * AttackPlayer disables the agent and AttackOver re-enables it.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;


public class GolemBossAIManager : MonoBehaviour
{
    public Transform PlayerCD;
    private PlayerHP hp;
    int randomAttack;
    public float GolemImpactRadius;
    private EnemyHP bhp;
    public Slider sl;
    private float sliderP;
    private float pHP;
    public float RemainingP;
    public GameObject bar;
    void Start()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        hp = player.GetComponent<PlayerHP>();
        bhp = GetComponent<EnemyHP>();
    }
    /// <summary>
    /// pHP is one percent of FullHP, so RemainingP is HP as a percentage. For example, FullHP 500
    /// and HP 125 give pHP 5 and RemainingP 25. At zero or below, the bar is hidden.
    /// </summary>
    public void hpBar()
    {
        pHP = bhp.FullHP / 100f;
        RemainingP = bhp.HP / pHP;
        sl.value = RemainingP;
        if (RemainingP <= 0)
        {
            bar.SetActive(false);
        }
    }
    public void ChasePlayer(NavMeshAgent agent, Animator anim, GameObject target)
    {
        if (agent.enabled == true)
        {
            anim.SetBool("IsAttacking", false);
            // All three attack flags are cleared, so the next AttackPlayer starts from a clean
            // state.
            anim.SetBool("IsAttacking2", false);
            anim.SetBool("IsAttacking3", false);
            if (target != null)
            {
                agent.SetDestination(target.transform.position);
            }
        }
    }
    public void AttackPlayer(NavMeshAgent agent, Animator anim, GameObject Enemy, GameObject Target)
    {
        if (bhp.HP > bhp.FullHP / 2)
        {
            // Range(0, 10) yields 0 to 9. Values 6 to 9 (4 in 10) play attack 1 and 0 to 5 (6 in
            // 10) play attack 2; attack 3 is never picked above half health.
            randomAttack = UnityEngine.Random.Range(0, 10);
            if (randomAttack > 5)
            {
                anim.SetBool("IsAttacking", true);
                anim.SetBool("IsAttacking2", false);
                anim.SetBool("IsAttacking3", false);
            }
            else
            {
                anim.SetBool("IsAttacking", false);
                anim.SetBool("IsAttacking2", true);
                anim.SetBool("IsAttacking3", false);
            }
        }
        else
        {
            // At half health or below, 0 to 3 picks attack 1 (4 in 10), 4 to 6 picks attack 2 (3
            // in 10) and 7 to 9 picks attack 3 (3 in 10). Each value falls into exactly one range.
            randomAttack = UnityEngine.Random.Range(0, 10);
            if (randomAttack < 4)
            {
                anim.SetBool("IsAttacking", true);
                anim.SetBool("IsAttacking2", false);
                anim.SetBool("IsAttacking3", false);
            }
            if (randomAttack > 3 && randomAttack < 7)
            {
                anim.SetBool("IsAttacking", false);
                anim.SetBool("IsAttacking2", true);
                anim.SetBool("IsAttacking3", false);
            }
            if (randomAttack > 6 && randomAttack < 10)
            {
                anim.SetBool("IsAttacking", false);
                anim.SetBool("IsAttacking2", false);
                anim.SetBool("IsAttacking3", true);
            }
        }
        agent.enabled = false;
    }
    /// <summary>
    /// Only IsAttacking is cleared here. IsAttacking2 and IsAttacking3 stay set until ChasePlayer
    /// runs with the agent enabled.
    /// </summary>
    public void AttackOver(NavMeshAgent agent, Animator anim)
    {
        anim.SetBool("IsAttacking", false);
        agent.enabled = true;
    }
    /// <summary>
    /// Any target not tagged "Player" is ignored, and the damage goes to the cached PlayerHP.
    /// </summary>
    public void DoDmg(BossDetectionScript md, int damage, GameObject target)
    {
        if (md.CloseRange)
        {
            if (target.tag == "Player")
            {
                hp.TakeDamage(damage);
            }

        }
    }

    public void DetectPlayer(Collider col, Animator anim)
    {
        if (col.gameObject.tag == "Player")
        {
            anim.SetBool("IsWalking", false);
            anim.SetBool("IsRunning", true);
        }
    }

    public void die(Collider col, NavMeshAgent nav, Animator anim, GameObject enemy)
    {

        enemy.transform.tag = "Untagged";
        nav.enabled = false;
        col.enabled = false;
        anim.SetBool("IsDead", true);
        anim.SetBool("IsAttacking", false);
        anim.SetBool("IsRunning", false);
        // The boss object is destroyed fifty seconds after death, and untagging keeps it out of
        // tag searches meanwhile.
        Destroy(enemy, 50f);
    }
    public void DoDamageExplosion(GameObject ExplosionPos, float explosionrange, int explosiondamage)
    {
        Vector3 centerOfExplosion = ExplosionPos.transform.position;
        // The player takes explosiondamage once for each of its colliders inside the sphere.
        Collider[] enemieshit = Physics.OverlapSphere(centerOfExplosion, explosionrange);
        //  check which of them is the player
        foreach (Collider hit in enemieshit)
        {
            var located = hit.gameObject;
            if (located.tag == "Player")
            {
                hp.TakeDamage(explosiondamage);
            }
        }
    }
    void FixedUpdate()
    {
        hpBar();
    }
}
