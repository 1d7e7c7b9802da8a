/*
 * Projectile that steers its NavMeshAgent toward the player every physics step. On first trigger
 * contact with the player it deals Damage once and destroys itself; otherwise it destroys itself
 * after eight seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Random = UnityEngine.Random;

public class HomingShockwave : MonoBehaviour
{
    GameObject Player;
    Transform playerTransform;
    public int Damage;
    bool Activated;
    NavMeshAgent agent;
    PlayerHP hp;
    private void Awake()
    {

    }
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        Player = GameObject.FindGameObjectWithTag("Player");
        playerTransform = Player.transform;
        StartCoroutine("autokill");
    }
    public void ChasePlayer(Transform target)
    {
        agent.SetDestination(target.transform.position);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && !Activated)
        {
            // Activated blocks a second hit if another trigger contact arrives before the destroy
            // takes effect.
            Activated = true;
            hp = other.GetComponent<PlayerHP>();
            hp.TakeDamage(Damage);
            Destroy(this.gameObject);
        }

    }
    /// <summary>
    /// Started in Start; if a hit destroys the object first, the coroutine ends with it.
    /// </summary>
    public IEnumerator autokill()
    {
        yield return new WaitForSeconds(8f);
        Destroy(this.gameObject);
    }
    void FixedUpdate()
    {
        ChasePlayer(playerTransform);
    }
}
