/*
 * Slows any object with a GenericOrcAI that this particle system's particles hit, calling GetSlow
 * once per collision message. Objects without that component are ignored whatever their tag, and
 * GetSlow's own flag keeps repeated hits from restarting a freeze.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

public class IceCloud : MonoBehaviour
{
    ParticleSystem GreenCloud;
    public List<ParticleCollisionEvent> collisionEvents;

    private GenericOrcAI e;
    // Start is called before the first frame update
    void Start()
    {
        GreenCloud = GetComponent<ParticleSystem>();
        collisionEvents = new List<ParticleCollisionEvent>();
    }

    private void OnParticleCollision(GameObject other)
    {
        e = other.GetComponent<GenericOrcAI>();
        if (e != null)
        {
            print("Collided");
            e.GetSlow();
        }
    }
}
