/*
 * Explodes an ice projectile on its first collision. The collider is disabled, the explosion
 * particles and sound play, and the explosion effect is detached, while the projectile is
 * destroyed 2 seconds later. Everything within explosionrange is checked once: enemies with an
 * EnemyHP take explosiondamage, and barrels are exploded.
 */
using System.Collections;using System.Collections.Generic;using UnityEngine;using UnityEngine.AI;

public class IceBallProjectile : MonoBehaviour
{
    public ParticleSystem Explosion;
    
    private bool Exploded;
    public AudioSource explosionsound;
    public int explosiondamage;
    public int explosionrange;
    public ParticleSystem projectilevfx;
    ShakeScript sk;
    Collider col;

    void Start()
    {
        col = GetComponent<Collider>();
        // The ShakeScript is looked up on the projectile itself and may be absent, so the shake
        // happens only when the object carries one.
        sk = GetComponent<ShakeScript>();
    }
    

    
    void Update()
    {

    }

    public void OnCollisionEnter(Collision collision)
    {
       
            if (!Exploded)

            {
                Exploded = true;
            // The collider is disabled first, so the OverlapSphere below cannot return the
            // projectile's own collider.
            col.enabled = false;
            this.Explosion.Play();

            if(sk != null)
            {
                sk.shakeflag();
            }
            
                explosionsound.Play();
                
                Explosion.transform.parent = null;
                projectilevfx.Stop();

                Vector3 myposition = transform.position;



                Collider[] hitColliders = Physics.OverlapSphere(myposition, explosionrange);

                foreach (var hitcollider in hitColliders)

                {
                    if (hitcollider.tag == "Enemy")

                    {

                        EnemyHP enemy = hitcollider.gameObject.GetComponent<EnemyHP>();
                        if(enemy != null)
                        enemy.TakeDamage(explosiondamage);

                    }
                    if (hitcollider.tag == "Barrel")
                    {
                        ExplosiveBarrel e = hitcollider.GetComponent<ExplosiveBarrel>();
                        e.explode();
                    }

                }

            Destroy(gameObject, 2);

        }
    }
}
