/*
 * Holds the final boss's behaviour, driven by callers that pass in its NavMeshAgent, Animator and
 * targets. The boss chases by moving the agent while clearing its attack bools. Attacking picks
 * one of three attack animations by a random roll, weighted by whether HP is above half, and
 * disables the agent until AttackOver turns it back on. Damage goes to the PlayerHP found at
 * Start, either at close range or by an explosion overlap sphere. FixedUpdate keeps the HP slider
 * in step with the EnemyHP on this object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using System;


public class FinalBossAIManager : MonoBehaviour {

	public Transform PlayerCD;
	PlayerHP hp;
	int randomAttack;
	public float GolemImpactRadius;
	EnemyHP bhp;
	public Slider sl;
	float sliderP;
	float pHP;
	public float RemainingP;
	public GameObject bar;


	// Use this for initialization
	void Start () {
		GameObject goPlayer = GameObject.FindGameObjectWithTag("Player");
		hp = goPlayer.GetComponent<PlayerHP>();
		bhp = GetComponent<EnemyHP>();
	}

	public void hpBar()
	{
		// Turns HP into a percentage: with FullHP 500, pHP is 5, and HP 250 gives RemainingP 50 on
		// the slider.
		pHP = bhp.FullHP / 100;
		RemainingP = bhp.HP / pHP; 
		sl.value = RemainingP;

		// The bar hides once the percentage reaches zero or less.
		if(RemainingP <= 0){
			bar.SetActive(false);
		}
			
	}


	public void ChasePlayer(NavMeshAgent agent,Animator anim, GameObject target)
	{
		//Chase player	
		if (agent.enabled == true)
		{
			
			anim.SetBool("IsAttacking", false);
			anim.SetBool("IsAttacking2", false);
			anim.SetBool("IsAttacking3", false);
			if (target!=null)
				agent.SetDestination(target.transform.position);
		}
	}

	public void AttackPlayer(NavMeshAgent agent, Animator anim, GameObject Enemy, GameObject Target)
	{
		//attack player
		if(bhp.HP > bhp.FullHP/2){
			// Range(0, 10) gives 0 to 9. Above half HP, 6 to 9 (four in ten) plays attack 1 and 0
			// to 5 turns to face the target and plays attack 2.
			randomAttack = UnityEngine.Random.Range(0,10);
			if(randomAttack > 5)
				{
					anim.SetBool("IsAttacking", true);
					anim.SetBool("IsAttacking2", false);
					anim.SetBool("IsAttacking3", false);
				}
			else
				{
					Enemy.transform.LookAt(Target.transform);
					anim.SetBool("IsAttacking", false);
					anim.SetBool("IsAttacking2", true);
					anim.SetBool("IsAttacking3", false);
				}
		}else{
			// At half HP or below, 0 to 3 plays attack 1, 4 to 6 attack 2 and 7 to 9 attack 3; the
			// three ranges cover all ten values with no overlap.
			randomAttack = UnityEngine.Random.Range(0,10);
			if(randomAttack <4){
				anim.SetBool("IsAttacking", true);
				anim.SetBool("IsAttacking2", false);
				anim.SetBool("IsAttacking3", false);
				}
			if((randomAttack > 3) && (randomAttack < 7)){
				anim.SetBool("IsAttacking", false);
				anim.SetBool("IsAttacking2", true);
				anim.SetBool("IsAttacking3", false);
				}
			if((randomAttack > 6) && (randomAttack < 10)){
				anim.SetBool("IsAttacking", false);
				anim.SetBool("IsAttacking2", false);
				anim.SetBool("IsAttacking3", true);
			}
		}
		// Stopping the agent keeps the boss in place during the attack; ChasePlayer does nothing
		// until AttackOver enables it again.
		agent.enabled = false;

	}

	public void AttackOver(NavMeshAgent agent, Animator anim)
	{
		anim.SetBool("IsAttacking", false);
		agent.enabled = true;
	}


	public void DoDmg(BossDetectionScript md, int damage, GameObject target){
		// Damage lands only while the detection script reports close range and the target is
		// tagged Player.
		if (md.CloseRange == true)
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
		// Untagging takes the boss out of tag-based Enemy lookups at once, while the object stays
		// six seconds for the death animation.
		enemy.transform.tag = "Untagged";
		nav.enabled = false;
		col.enabled =false;
		anim.SetBool("IsDead", true);
		anim.SetBool("IsAttacking", false);
		anim.SetBool("IsRunning", false);
		Destroy(enemy, 6);
	}

	public void DoDamageExplosion(GameObject ExplosionPos, float explosionrange, int explosiondamage)
	{
		Vector3 position = ExplosionPos.transform.position;
		// Each Player-tagged collider in range is damaged once, so a player with several such
		// colliders takes the damage once per collider.
		Collider[] _colliders = Physics.OverlapSphere(position, explosionrange);
		foreach (var nearbyObject in _colliders)
		{                         
			if (nearbyObject.tag == "Player")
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
