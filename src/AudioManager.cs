using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioClip[] clips;
    AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayPickupSound()
    {
        // Always plays the first clip, so clips needs at least one entry.
        audioSource.clip = clips[0];
        audioSource.Play();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
