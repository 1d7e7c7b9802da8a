using UnityEngine;

public class BoarSounds : MonoBehaviour
{
    public AudioClip[] sounds;
    AudioSource audioSource;
    int randomSound;
    public PlayerHP php;
    public DetectionScript p;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponentInChildren<AudioSource>();
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        php = player.GetComponent<PlayerHP>();
    }

    public void AttackSound()
    {
        // No attack sounds once the player is dead.
        if (php.alive)
        {
            // Picks index 0 or 1 because the max is exclusive, so sounds needs at least two clips.
            randomSound = UnityEngine.Random.Range(0, 2);

            audioSource.PlayOneShot(sounds[randomSound]);
        }


    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
