/*
 * Runs an object that chases the player over the NavMesh, explodes on a timer and decides when the
 * level ends. Every physics step it re-targets the player and checks the six dummies. Once all six
 * are inactive it activates FinalDummy. Once FinalDummy is inactive too, it shows Ending and
 * deactivates itself. Explode repeats every three seconds after a one-second delay.
 */
using UnityEngine;
using UnityEngine.AI;

public class LastAttack : MonoBehaviour
{
    GameObject Player; 
    Transform t;
    NavMeshAgent nav;
    public ParticleSystem p;
    PlayerHP hp;
    public float explosionrange;
    public int explosiondamage;
    public GameObject[] dummies;
    bool AllDead;
    public GameObject FinalDummy;
    public bool GameFinalized;
    public GameObject Ending;
    void Awake()
    {

        Player = GameObject.FindGameObjectWithTag("Player");
        t = Player.transform;
        nav = GetComponent<NavMeshAgent>();
        hp = Player.GetComponent<PlayerHP>();
    }
    private void Start()
    {
        // AllDead and GameFinalized make each stage happen once, even though both checks run from
        // these invokes and from FixedUpdate.
        InvokeRepeating("Explode", 1, 3);
        InvokeRepeating("checkDummies", 1, 3);
        InvokeRepeating("EndGame", 1, 1);
    }


    void checkDummies()
    {
        if(!dummies[0].activeSelf && 
            !dummies[1].activeSelf &&
            !dummies[2].activeSelf &&
            !dummies[3].activeSelf &&
            !dummies[4].activeSelf &&
            !dummies[5].activeSelf &&
            !AllDead)
        {
            FinalDummy.SetActive(true);
            AllDead = true;
        }
    }
    void EndGame()
    {
        // Requiring AllDead means FinalDummy being inactive before it was ever switched on doesn't
        // end the game.
        if (AllDead && !FinalDummy.activeSelf && !GameFinalized)
        {
            GameFinalized = true;
            print("GameEnded");
            Ending.SetActive(true);
            gameObject.SetActive(false);
        }
    }
    public void Explode()
    {
        if (!GameFinalized)
        {
            p.Play();
            DoDamageExplosion(gameObject, explosionrange, explosiondamage);
        }
            
    }

    public void ChasePlayer()
    {
        nav.SetDestination(t.position);
    }

    public void DoDamageExplosion(GameObject ExplosionPos, float explosionrange, int explosiondamage)
    {
        Vector3 Pos = ExplosionPos.transform.position;
        Collider[] hitColliders = Physics.OverlapSphere(Pos, explosionrange);
        foreach (var hitCollider in hitColliders)
        {
            if (hitCollider.tag == "Player")
            {
                print("took damage");
                // Damage goes to the cached PlayerHP once for each Player-tagged collider inside
                // the sphere.
                hp.TakeDamage(explosiondamage);
            }   
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, explosionrange);
    }
    private void FixedUpdate()
    {
        ChasePlayer();
        checkDummies();
        EndGame();
    }
}
