/*
 * Ally soldier brain. Every second UpdateTarget finds the nearest "Enemy"-tagged object and sets
 * CloseRange by comparing its distance with AttackRange; if there are no enemies, it sends the
 * unit idle. Update then chases the target, starts an attack when in range, and calls die once
 * AllyHP drops to zero. AttackOver is cleared when an attack starts and set again by AttackEnded.
 * All movement and animation go through the AllyAIManager on the object tagged "GameManager".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class GenericAllyAI : MonoBehaviour
{
    private Collider coli;
    private AllyHP ehp;
    private DetectionScript md;
    private Animator anim;
    private NavMeshAgent agent;
    private AllyAIManager ai;
    private GameObject GameManager;
    private bool EnemyDetected;
    public int Main_Attack_Damage;
    private AudioSource audioSource;
    private int randomStep;
    public AudioClip[] clips;
    public GameObject[] Enemies;
    private GameObject ClosestEnemy;
    public float AttackRange;
    private bool CloseRange;
    private bool EnemiesAround;
    public bool AttackOver = true;
    private void Start()
    {
        GameManager = GameObject.FindGameObjectWithTag("GameManager");
        audioSource = GetComponentInChildren<AudioSource>();
        ehp = GetComponent<AllyHP>();
		ai = GameManager.GetComponent<AllyAIManager>();
		coli = GetComponent<Collider>();
		anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();

        InvokeRepeating("UpdateTarget", 1f, 1f);
    }
    public void InflictDamage()
    {
        // CloseRange comes from the last UpdateTarget and can be up to one second old.
        ai.DoDmg(CloseRange, Main_Attack_Damage, ClosestEnemy);
    }

    public void StepSound()
    {
        randomStep = UnityEngine.Random.Range(0, 6);
        audioSource.clip = clips[randomStep];
        audioSource.PlayOneShot(clips[randomStep]);
    }



    public void AttackEnded()
    {
        AttackOver = true;
        ai.AttackOver(agent, anim);
    }
    void UpdateTarget (){
        Enemies = GameObject.FindGameObjectsWithTag("Enemy");
        if (Enemies.Length > 0){
            EnemiesAround = true;
            float shortestDistance = Mathf.Infinity;

            foreach (GameObject Enemy in Enemies){
                float distanceToTarget = Vector3.Distance(transform.position, Enemy.transform.position);
                if (distanceToTarget < shortestDistance)
                {
                    shortestDistance = distanceToTarget;
                    ClosestEnemy = Enemy;
                }
            }
            // For example, with AttackRange 2 and the nearest enemy 1.5 away, CloseRange becomes
            // true.
            if (shortestDistance <= AttackRange)
                CloseRange = true;
            else CloseRange = false;
        }
        else {
            EnemiesAround = false;
            CloseRange = false;
            // With no enemies left, any attack in progress is abandoned and GoIddle disables the
            // agent.
            AttackOver = true;
            ai.GoIddle(agent, anim);
        }
    }
    private void Update()
    {
        // EnemiesAround and CloseRange are false until the first UpdateTarget one second after
        // Start, so the ally stands still until then.
        if (AttackOver && EnemiesAround)
        {
            ai.ChaseEnemy(agent, anim, ClosestEnemy);

        }
        if (CloseRange && AttackOver)
        {
            ai.AttackEnemy(agent, anim, ClosestEnemy, this.gameObject);
            AttackOver = false;

        }
        else if (AttackOver)
        {
            // This also runs when idle, so the agent that GoIddle turned off is switched back on
            // next frame. ChaseEnemy still does nothing while EnemiesAround is false.
            agent.enabled = true;
        }

        // die is called every frame while HP is at or below zero, repeating the untag and disable
        // steps until the delayed destroy.
        if (ehp.HP <= 0)
        {
            ai.die(coli, agent, anim, gameObject);
        }
    }
}
