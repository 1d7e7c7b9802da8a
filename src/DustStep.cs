using UnityEngine;

public class DustStep : MonoBehaviour
{
    public ParticleSystem Dust;
	// Use this for initialization
	void Start ()
    {
	}
    /// <summary>
    /// Plays the assigned dust particles each time it is called.
    /// </summary>
    public void PlayDust()
    {
        Dust.Play();
    }
	// Update is called once per frame
	void Update ()
    {
	
	}
}
