/*
 * Golem boss controller. Once per second it targets the nearest "Player" or "Grunt". Update chases
 * that target while AttackOver is true and, when the child BossDetectionScript reports CloseRange,
 * picks an attack through GolemBossAIManager; AttackOver stays false until AttackEnded restores
 * it. The area, shockwave and sound methods act on the golem's own position and components. At
 * zero EnemyHP it stops its flame particles and dies through the manager.
 */
using UnityEngine;
using UnityEngine.AI;

public class GolemBoss : MonoBehaviour
{
    private Collider coli;
    private EnemyHP ehp;
    private BossDetectionScript md;
    private Animator anim;
    private NavMeshAgent agent;
    private GolemBossAIManager ai;
    private GameObject GameManager;
    private bool EnemyDetected;
    public int Main_Attack_Damage;
    AudioSource audioSource;
    int randomStep;
    public AudioClip[] clips;
    GameObject[] Enemies;
    GameObject[] Grunts;
    GameObject ClosestEnemy;
    public ParticleSystem psAttack3;
    public ParticleSystem prepShock;
    public float areaDamageRange;
    public int areaDamage;
    public GameObject Shockwave;
    public ParticleSystem[] ps;
    public bool AttackOver = true;
    void Start()
    {
        audioSource = GetComponentInChildren<AudioSource>();
        ehp = GetComponent<EnemyHP>();
        ai = GetComponent<GolemBossAIManager>();
        coli = GetComponent<Collider>();
        md = GetComponentInChildren<BossDetectionScript>();
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        // ClosestEnemy is null until the first refresh, one second after Start.
        InvokeRepeating("UpdateTarget", 1f, 1f);
    }
    public void EraseFlames()
    {
        foreach (ParticleSystem p in ps)
        {
            p.Stop();
        }
    }
    public void InstanceHomingShockwave()
    {
        // A single shockwave is spawned at the golem's own position and detached from it.
        GameObject wave = Instantiate(Shockwave, transform.position, Quaternion.identity);
        wave.transform.parent = null;
    }
    public void Prepshock()
    {
        prepShock.Play();
    }
    public void areaAttack()
    {
        psAttack3.Play();
        ai.DoDamageExplosion(this.gameObject, areaDamageRange, areaDamage);
    }
    /// <summary>
    /// Players are placed first and grunts appended from index i. If no candidates are found, the
    /// previous ClosestEnemy is kept.
    /// </summary>
    void UpdateTarget()
    {
        Enemies = GameObject.FindGameObjectsWithTag("Player");
        int i = Enemies.Length;
        Grunts = GameObject.FindGameObjectsWithTag("Grunt");
        System.Array.Resize(ref Enemies, Enemies.Length + Grunts.Length);
        foreach (GameObject Grunt in Grunts)
        {
            Enemies[i] = Grunt;
            i = i + 1;
        }
        float shortestDistance = Mathf.Infinity;
        foreach (GameObject Enemy in Enemies)
        {
            float distanceToTarget = Vector3.Distance(transform.position, Enemy.transform.position);
            if (distanceToTarget < shortestDistance)
            {
                shortestDistance = distanceToTarget;
                ClosestEnemy = Enemy;
            }
        }

    }
    public void InflictDamage()
    {
        // The manager damages only a target tagged "Player", so grunts hit here take nothing.
        ai.DoDmg(md, Main_Attack_Damage, ClosestEnemy);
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

    public void AttackStart()
    {
    }
    void OnDrawGizmosSelected() //ONLY REFERENCES FOR THE DEVELOPERS
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, areaDamageRange);

    }
    void Update()
    {
        if (AttackOver)
        {

            ai.ChasePlayer(agent, anim, ClosestEnemy);
        }

        // The manager's AttackPlayer does not read its GameObject arguments, so an attack can
        // start before any target has been chosen.
        if (md.CloseRange && AttackOver)
        {
            ai.AttackPlayer(agent, anim, this.gameObject, ClosestEnemy);
            AttackOver = false;
        }
        else if (AttackOver)
        {
            agent.enabled = true;
        }
        // This runs every frame once HP is zero, repeating EraseFlames and die until the 50-second
        // delayed destroy.
        if (ehp.HP <= 0)
        {
            EraseFlames();
            ai.die(coli, agent, anim, this.gameObject);
        }
    }
}
