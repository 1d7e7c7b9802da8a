using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Explosion : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		Spark ();
	}

	void OnEnable()
	{
		
	}

	void Spark()
	{
		StartCoroutine ("LightOn");
	}

	public IEnumerator LightOn()
	{
		// Sets the fog end distance to 300 at once; the wait after it changes nothing.
		RenderSettings.fogEndDistance = 300;
		yield return new WaitForSeconds (0.5f);

	}
	// Update is called once per frame
	void Update () {
		
	}
}
