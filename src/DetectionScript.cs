/*
 * Sets CloseRange while the player, or an object tagged Grunt that still has HP, stays inside this
 * trigger, and clears it when either leaves. Start reads the type of the enemy in the parent
 * hierarchy, which only DetectEnemies uses.
 */
using UnityEngine;

public class DetectionScript : MonoBehaviour
{
    public bool CloseRange;
	EnemyHP ehp;
	string type;

	public Vector3 explosionPos;
	Collider [] colliders;

	AllyHP ahp;
    // Use this for initialization
    void Start()
    {
        ehp = GetComponentInParent<EnemyHP>();
		type = ehp.MyType.ToString();
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player") )
        {
			CloseRange = true;
        }
        if (other.CompareTag("Grunt"))
        {
            ahp = other.GetComponent<AllyHP>();
            // A grunt with HP below 1 counts as out of range, so dead allies are not treated as
            // targets.
            if (ahp.HP < 1)
            {
                CloseRange = false;
            }
            else
            {
                CloseRange = true;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") || other.CompareTag("Grunt"))
        {
            CloseRange = false;
        }
    }

	/// <summary>
	/// Golems only: scans a 5-unit sphere around explosionPos. A collider that is not tagged Enemy
	/// clears CloseRange, so the last collider checked decides the outcome.
	/// </summary>
	void DetectEnemies(){
		if (type == "GOLEM") {
			colliders = Physics.OverlapSphere (explosionPos, 5.0f);
			foreach (Collider n in colliders) {
				if ((n).tag == "Enemy") {
					EnemyHP ehp = n.GetComponent<EnemyHP> ();
					if (ehp.ORC_ENEMY) {
						CloseRange = true;
						print ("Orc enemy is true, close range true");
					}

				} else {
					CloseRange = false;
				}
			}
		}
	}

    void FixedUpdate ()
    {
		
	}
}
