using UnityEngine;

public class ParticleSpeed : MonoBehaviour {

	public ParticleSystem ps;

	// Use this for initialization
	void Start () 
	{
		ParticleSystem.MainModule mainModule = ps.main;
		// Runs this particle system's simulation at 30% speed from the start.
		mainModule.simulationSpeed = 0.3f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
