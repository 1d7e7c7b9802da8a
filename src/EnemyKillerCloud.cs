/*
 * Damages the player whenever a particle from the attached particle system collides with a
 * Player-tagged object, calling TakeDamage with cloudDamage on its PlayerHP once per collision
 * message.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

public class EnemyKillerCloud : MonoBehaviour
{
    ParticleSystem GreenCloud;
    public List<ParticleCollisionEvent> collisionEvents;

    private PlayerHP e;
    public int cloudDamage;
    // Start is called before the first frame update
    void Start()
    {
        GreenCloud = GetComponent<ParticleSystem>();
        collisionEvents = new List<ParticleCollisionEvent>();
    }

    private void OnParticleCollision(GameObject other)
    {
        if (other.tag == "Player")
        {
            e = other.GetComponent<PlayerHP>();
            // A Player-tagged object without a PlayerHP component is skipped.
            if (e != null)
            {
                e.TakeDamage(cloudDamage);
            }
        }
    }
}
