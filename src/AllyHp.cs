using UnityEngine;

public class AllyHP : MonoBehaviour
{   public int HP;
    bool alive = true;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void TakeDamage(int dmg){
        HP -= dmg;
        // alive flips once, on the hit that takes HP to zero or below. HP keeps going negative
        // afterwards.
        if (HP <= 0 && alive)
            {
               
                alive = false;
            }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
