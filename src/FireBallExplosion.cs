/*
 * Makes a projectile explode on its first collision. It plays the explosion particles and sound,
 * stops the fire effect and detaches the explosion so that it outlives the projectile. It then
 * deals a fixed 30 damage if the object hit is tagged Enemy.
 */
using System.Collections;using System.Collections.Generic;using UnityEngine;using UnityEngine.AI;

public class FireBallExplosion : MonoBehaviour
{
    public ParticleSystem Explosion;
    public ParticleSystem fire;
    private bool Exploded;
    public AudioSource explosionsound;
    void Start()
    {

    }
    public void OnCollisionEnter(Collision collision)

    {
        if (!Exploded)

        {
            Exploded = true;
            this.Explosion.Play();
            explosionsound.Play();
            fire.Stop();
            Destroy(fire, 2);
            
            Explosion.transform.parent = null;

            if (collision.gameObject.tag == "Enemy")

            {

                EnemyHP enemy = collision.gameObject.GetComponent<EnemyHP>();
                enemy.TakeDamage(30);

            }

        }

    }
    void Update()
    {

    }
}
