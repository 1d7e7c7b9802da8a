/*
 * Helper for allied units, driven by GenericAllyAI with that unit's own agent and animator.
 * Chasing sets the running flag, and attacking turns to face the enemy and disables the agent.
 * AttackOver re-enables the agent, while GoIddle disables it again, and ChaseEnemy stays inert
 * while the agent is off.
 */
using UnityEngine;
using UnityEngine.AI;

public class AllyAIManager : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// The agent must be enabled. When Enemy is null the animator flags still change and only the
    /// destination update is skipped.
    /// </summary>
    public void ChaseEnemy(NavMeshAgent agent, Animator anim, GameObject Enemy)
    {
        if (agent.enabled == true){
            anim.SetBool("IsAttacking", false);
            anim.SetBool("IsIddle",false);
            anim.SetBool("IsRunning",true);
            if (Enemy != null){
                agent.SetDestination(Enemy.transform.position);
                }
        }
    }
    public void AttackEnemy(NavMeshAgent agent, Animator anim, GameObject Enemy, GameObject Knight)
    {
        Knight.transform.LookAt(Enemy.transform);
        anim.SetBool("IsAttacking", true);
        agent.enabled = false;
    }
    public void AttackOver(NavMeshAgent agent, Animator anim)
    {
        anim.SetBool("IsAttacking", false);
        agent.enabled = true;
    }
    public void GoIddle(NavMeshAgent agent, Animator anim){
        anim.SetBool("IsAttacking", false);
        anim.SetBool("IsIddle",true);
        anim.SetBool("IsRunning",false);
        agent.enabled = false;
    }
    /// <summary>
    /// Damage is gated by the caller's own distance flag rather than a trigger. Targets without
    /// EnemyHP take nothing.
    /// </summary>
    public void DoDmg(bool CloseRange, int damage, GameObject enemy)
    {
        if (CloseRange)
        {
            EnemyHP ehp = enemy.GetComponent<EnemyHP>();
            if (ehp != null){
            ehp.TakeDamage(damage);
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
        
        // Untagging removes the body from tag searches during the six seconds before it is
        // destroyed.
        enemy.transform.tag = "Untagged";
        nav.enabled = false;
        col.enabled = false;
        anim.SetBool("IsDead", true);
        anim.SetBool("IsAttacking", false);
        anim.SetBool("IsRunning", false);
        Destroy(enemy, 6f);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
