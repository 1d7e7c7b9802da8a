/*
 * Bomb that detonates once, on its first collision. It hides both renderers and its collider,
 * plays the particle, shake and sound effects, and damages every EnemyHP on "Enemy"-tagged
 * colliders within explosionrange.
 */
using UnityEngine;

public class BombExplosion : MonoBehaviour
{
    public ParticleSystem Explosion;
    bool Exploded;
    public AudioSource explosionsound;
    public int explosiondamage;
    public int explosionrange;
    public ParticleSystem fusefire;
    public Renderer r;
    public Renderer r2;
    Collider col;
    ShakeScript shake;
    // Start is called before the first frame update
    void Start()
    {
        col = GetComponent<Collider>();
        shake = GetComponent<ShakeScript>();
    }
    public void OnCollisionEnter(Collision collision)
    {
        if (!Exploded)
        {
            // The flag is set first, so later collisions cannot trigger the blast again.
            Exploded = true;
            r.enabled = false;
            r2.enabled = false;
            col.enabled = false;
            Explosion.Play();
            shake.shakeflag();
            explosionsound.Play();
            // Unparenting lets the explosion particles keep playing at this spot after the bomb
            // object itself is destroyed.
            Explosion.transform.parent = null;
            fusefire.Stop();
            Vector3 centerOfExplosion = transform.position;
            // Damage is applied per collider found. For example, an enemy with two colliders
            // inside the radius takes explosiondamage twice.
            Collider[] enemieshit = Physics.OverlapSphere(centerOfExplosion, explosionrange);
            //  check which of them are enemies
            foreach (Collider hit in enemieshit)
            {
                var located = hit.gameObject;
                if (located.tag == "Enemy"){
                    EnemyHP ehp = located.GetComponent<EnemyHP>();
                    if (ehp != null){
                        ehp.TakeDamage(explosiondamage);
                    }
                    
                }
            }
        }
    }







    // Update is called once per frame
    void Update()
    {

    }
}
