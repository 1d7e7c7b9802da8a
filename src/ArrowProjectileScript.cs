using UnityEngine;

public class ArrowProjectileScript : MonoBehaviour
{   bool Exploded;
    public AudioSource explosionsound;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void OnCollisionEnter(Collision collision)
    {
        // Only the first collision is handled, whatever it hits. If the arrow strikes a non-enemy
        // first, it never deals damage afterwards.
        if (!Exploded){
            Exploded = true;
            if (collision.gameObject.tag == "Enemy")
            {
                explosionsound.Play();
                EnemyHP ehp = collision.gameObject.GetComponent<EnemyHP>();
                ehp.TakeDamage(50);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
