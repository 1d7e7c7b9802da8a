/*
 * Makes a barrel that explodes once, either when an object on physics layer 10 collides with it or
 * when another script calls explode. The exploded flag turns every later call into a no-op. Each
 * explosion plays sound, particles and a screen shake on the player, then branches on BarrelType.
 * Normal barrels hide and damage enemies in range, ice barrels hide and slow orcs in range, poison
 * barrels only hide, and fire barrels only set an animator flag.
 */
using System.Collections;using System.Collections.Generic;using UnityEngine;using UnityEngine.AI;

public class ExplosiveBarrel : MonoBehaviour
{
    public ParticleSystem vfx;
    public Renderer[] Renderers;
    private AudioSource a;
    private bool exploded;
    private ShakeScript sk;
    public int explosionrange;
    public int explosiondamage;
    private Collider col;
    public BarrelType Barrel;
    /// <summary>
    /// The ShakeScript is looked up under the Player-tagged object, so a player must exist when the
    /// barrel starts.
    /// </summary>
    void Start()
    {
        a = GetComponentInChildren<AudioSource>();
        GameObject GM = GameObject.FindGameObjectWithTag("Player");
        sk = GM.GetComponentInChildren<ShakeScript>();
        col = GetComponent<Collider>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        print("Collided");
        if (collision.gameObject.layer == 10)
        {
            explode();
        }
    }

    public void explode()
    {
        if (!exploded)
        {
            // The flag is set before any effect runs, so a barrel reached again through a chain of
            // nearby barrels in CauseDamage returns at once.
            exploded = true;
            a.Play();
            vfx.Play();
            sk.shakeflag();

            switch (Barrel)
            {
                case BarrelType.NORMAL:

                    foreach (Renderer rend in Renderers)
                    {
                        rend.enabled = false;
                    }
                    col.enabled = false;
                    CauseDamage();
                    // The hidden object lives on for 10 seconds, so the AudioSource found among
                    // its children is not destroyed while playing.
                    Destroy(this.gameObject, 10);
                    break;
                case BarrelType.POISON:
                    foreach (Renderer rend in Renderers)
                    {
                        rend.enabled = false;
                    }
                    col.enabled = false;
                    Destroy(this.gameObject, 20);
                    break;
                case BarrelType.FIRE:
                    // This case neither hides the barrel, disables its collider nor schedules its
                    // destruction.
                    Animator a = GetComponent<Animator>();
                    a.SetBool("used", true);
                    break;
                case BarrelType.ICE:
                    foreach (Renderer rend in Renderers)
                    {
                        rend.enabled = false;
                    }
                    col.enabled = false;
                    Freeze();
                    Destroy(this.gameObject, 10);
                    break;
            }
            
        }
    }

    public void Freeze()
    {
        Vector3 myposition = transform.position;

        // Every enabled collider touching a sphere of radius explosionrange is returned; the
        // barrel's own collider is already disabled for the ice case.
        Collider[] hitColliders = Physics.OverlapSphere(myposition, explosionrange);

        foreach (var hitcollider in hitColliders)

        {
            if (hitcollider.tag == "Enemy")
            {
                GenericOrcAI o = hitcollider.GetComponent<GenericOrcAI>();
                if (o != null)
                {
                    print("Collided");
                    o.GetSlow();
                }
            }
        }
    }

    public void CauseDamage()
    {
        Vector3 myposition = transform.position;
        
        Collider[] hitColliders = Physics.OverlapSphere(myposition, explosionrange);

        foreach (var hitcollider in hitColliders)

        {
            if (hitcollider.tag == "Enemy")
            {
                EnemyHP ehp;

                ehp = hitcollider.gameObject.GetComponent<EnemyHP>();
                
                if (ehp != null)

                {
                    ehp.TakeDamage(explosiondamage);
                }

            }
            // Nearby barrels explode in turn, and their exploded flags keep the chain from coming
            // back to this one.
            if(hitcollider.tag == "Barrel")
            {
                ExplosiveBarrel e = hitcollider.GetComponent<ExplosiveBarrel>();
                e.explode();
            }
            
        }

    }

    void Update()
    {
        
    }


}
