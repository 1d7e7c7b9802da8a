/*
 * Damages enemies hit by this object's particle system. Each reported collision with an object
 * that has EnemyHP deals cloudDamage.
 */
using System.Collections.Generic;
using UnityEngine;

public class KillerCloud : MonoBehaviour
{  

    ParticleSystem GreenCloud;
    public List<ParticleCollisionEvent> collisionEvents;
    EnemyHP e;
    public int cloudDamage;

    // Start is called before the first frame update
    void Start()
    {
        GreenCloud = GetComponent<ParticleSystem>();
        collisionEvents = new List<ParticleCollisionEvent>();
    }

    private void OnParticleCollision(GameObject other)
    {
        e = other.GetComponent<EnemyHP>();
        
        // Objects without EnemyHP, such as scenery, are ignored.
        if (e != null)
        {
            e.TakeDamage(cloudDamage);
            
        }

    }
}
