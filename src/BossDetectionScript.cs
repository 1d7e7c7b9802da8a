/*
 * Trigger-based range flag for bosses. It is set while a "Player" collider stays inside and
 * cleared when a "Player" or "Grunt" collider leaves.
 */
using UnityEngine;

public class BossDetectionScript : MonoBehaviour
{
    public bool CloseRange = false;
    // Start is called before the first frame update
    void Start()
    {

    }

    void OnTriggerStay(Collider other)
    {
        // Grunts never set the flag here; they only clear it when they exit.
        if (other.CompareTag("Player"))
        {
            CloseRange = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") || other.CompareTag("Grunt"))
        {
            CloseRange = false;
        }
    }
    void FixedUpdate()
    {

    }
}
