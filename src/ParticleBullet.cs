/*
 * Moves a projectile each frame along front at speed units per second, and when it touches an
 * object tagged rocks, by trigger or collision, plays its hit effect and removes it four seconds
 * later.
 */
using UnityEngine;


public class ParticleBullet : MonoBehaviour {
	public float speed;
	public float fireRate;


	[HideInInspector]public Vector3 front;

	public ParticleSystem hitvfx;

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		
		if (other.gameObject.tag == "rocks")
		{
			 hitvfx.Play();
			
			Destroy(gameObject, 4f);
		}
		
	}

	void OnCollisionEnter(Collision col)
	{
		
		if (col.gameObject.tag == "rocks")
		{
			 hitvfx.Play();
			
			Destroy(gameObject, 4f);
		}
		
	}
	
	// Update is called once per frame
	void Update () {

		if(speed != 0)
		{
			transform.position += front * (speed * Time.deltaTime);
		}

	}

	
}
