/*
 * Drives a melee weapon that spends no power. Update sets the animator's isAttacking flag while
 * Fire1 is held. DealDamage hits everything around DamagePoint. Each enemy hit takes Weapon_Damage
 * and triggers a shake through the parent ShakeScript, and barrels explode.
 */
using UnityEngine;

public class NormalSword : MonoBehaviour
{
    Animator anim;
    bool AttackInProcess = false;
    EnemyHP ehp;
    [HideInInspector]
    public bool CanAttack = true;
    public ParticleSystem hitvfx;
    public float AttackRange;
    public GameObject DamagePoint;
    public int Weapon_Damage;
    AudioSource woosh;
    ShakeScript s;
    PlayerHP p;
    // Start is called before the first frame update
    void Start()
    {
        s = GetComponentInParent<ShakeScript>();
        p = GetComponentInParent<PlayerHP>();
        anim = GetComponent<Animator>();
        woosh = GetComponent<AudioSource>();
    }


    public void PlayWoosh()
    {
        woosh.Play();
    }

    public void DealDamage()
    {
        Vector3 Pos = DamagePoint.transform.position;
        // An enemy with several colliders in range is damaged, and shakes the view, once per
        // collider.
        Collider[] hitColliders = Physics.OverlapSphere(Pos, AttackRange);
        foreach (var hitCollider in hitColliders)
        {
            
            if (hitCollider.tag == "Enemy")
            {
                ehp = hitCollider.GetComponent<EnemyHP>();
                ehp.TakeDamage(Weapon_Damage);
                s.shakeflag();

            }
            if (hitCollider.tag == "Barrel")
            {
                ExplosiveBarrel EXP = hitCollider.GetComponent<ExplosiveBarrel>();
                EXP.explode();
            }
        }
    }
    

    // Update is called once per frame
    void Update()
    {
        // Input is read only while the player's rigidbody is not kinematic. An isAttacking flag
        // already set stays as it was until input is read again.
        if (!p.rb.isKinematic)
        {
            if (Input.GetButtonDown("Fire1"))
            {
                anim.SetBool("isAttacking", true);
            }
            if (Input.GetButtonUp("Fire1"))
            {
                anim.SetBool("isAttacking", false);
            }
        }
        
    }
}
