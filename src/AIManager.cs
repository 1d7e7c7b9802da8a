/*
 * Shared helper for enemy behaviours. Each caller passes in its own NavMeshAgent, Animator and
 * DetectionScript, and these methods switch animator flags and agent state between chasing,
 * attacking and dying. AttackPlayer disables the agent so the enemy stops moving, and AttackOver
 * must run afterwards to turn it back on, because ChasePlayer only acts while the agent is
 * enabled. Damage lands only when the passed DetectionScript reports CloseRange. Hits on the
 * player go through the PlayerHP cached in Start, so an object tagged "Player" must exist when
 * Start runs.
 */
using UnityEngine;
using UnityEngine.AI;

public class AIManager : MonoBehaviour
{
    public Transform PlayerCD;
    private PlayerHP hp;
    private AllyHP ahp;
    public float GolemImpactRadius;
    // Start is called before the first frame update
    void Start()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        hp = player.GetComponent<PlayerHP>();
        PlayerCD = player.transform;
    }
    /// <summary>
    /// Nothing happens while the agent is disabled, so the destination is not updated during an
    /// attack. A null target leaves the previous destination in place.
    /// </summary>
    public void ChasePlayer(NavMeshAgent agent, Animator anim, GameObject target) {
            if (agent.enabled == true){
            anim.SetBool("IsAttacking", false);
            if (target != null){
                agent.SetDestination(target.transform.position);
                }
            }
    }
    public void AttackPlayer(NavMeshAgent agent, Animator anim, GameObject Enemy, bool Frozen, GameObject Target)
    {
        anim.SetBool("IsAttacking", true);
        agent.enabled = false;
        if (!Frozen)
            Enemy.transform.LookAt(Target.transform);
    } 
    public void AttackOver(NavMeshAgent agent, Animator anim)
    {
        anim.SetBool("IsAttacking", false);
        agent.enabled = true;
    }
    /// <summary>
    /// Any target not tagged "Player" is looked up for AllyHP on every hit, and the result is
    /// stored in ahp.
    /// </summary>
    public void DoDmg(DetectionScript md, int damage, GameObject target)
    {
        if (md.CloseRange)
        {
            if (target.tag == "Player"){
                hp.TakeDamage(damage);
            }
            else{
                ahp = target.GetComponent<AllyHP>();
                ahp.TakeDamage(damage);
            }
            
        }
    }
    /// <summary>
    /// Golem hits always go to the cached player's TakeDamageGolem, whatever the golem is facing.
    /// </summary>
    public void DoDmgGolem(DetectionScript md, int damage)
    {
        if (md.CloseRange)
        {
            hp.TakeDamageGolem(damage);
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
        
        // Untagging removes the body from tag searches during the six seconds before Destroy runs.
        enemy.transform.tag = "Untagged";
        nav.enabled = false;
        col.enabled = false;
        anim.SetBool("IsDead", true);
        anim.SetBool("IsAttacking", false);
        anim.SetBool("IsRunning", false);
        Destroy(enemy, 6f);
    }
    // this function damages orc enemies around the impact point
    public void GolemImpactForce(GameObject ImpactPoint)
    {   
        // finds colliders around the ImpactPoint
        Vector3 centerOfExplosion = ImpactPoint.transform.position;
        // Only colliders tagged "Enemy" whose EnemyHP has ORC_ENEMY set take the fixed 200 damage.
        // A body with several colliders inside GolemImpactRadius is hit once per collider.
        Collider[] enemieshit = Physics.OverlapSphere(centerOfExplosion, GolemImpactRadius);
        //  check which of them are enemies
        foreach (Collider hit in enemieshit)
        {
            var located = hit.gameObject;
            if (located.tag == "Enemy")
            {
                EnemyHP orc_stop = located.GetComponent<EnemyHP>();
                if (orc_stop != null)
                    if (orc_stop.ORC_ENEMY == true){
                        orc_stop.TakeDamage(200);
                    }
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
