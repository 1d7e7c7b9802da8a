using UnityEngine;

public class BossHP : MonoBehaviour
{
    public int HP;
    [HideInInspector]
    public int fullHP;
    bool alive = true;

    // Start is called before the first frame update
    void Start()
    {
        // fullHP stores the starting HP from the inspector, before any damage is taken.
        fullHP = HP;
    }

    public void TakeDamage(int dmg)
    {
        HP -= dmg;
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
