using UnityEngine;

public class DeathBlood : MonoBehaviour
{
    EnemyHP hp;
    bool BloodActivated;
    public GameObject[] Blood;
	// Use this for initialization
	void Start ()
    {
        hp = GetComponentInParent<EnemyHP>();
	}
	
	// Update is called once per frame
	void Update ()
    {
	    // Blood shows once, and only for a death without gore. Blood needs at least two entries.
	    if (!BloodActivated && hp.HP <= 0 && !hp.GoreActivated)
        {
            BloodActivated = true;
            Blood[0].SetActive(true);
            Blood[1].SetActive(true);
        }
	}
}
