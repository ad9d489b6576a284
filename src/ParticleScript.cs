/*
 * Gives a particle a random uniform scale from 5 to 10 and one random push on each axis when it
 * starts.
 */
using UnityEngine;

public class ParticleScript : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		float n = Random.Range (5f, 10f);
		transform.localScale = new Vector3 (n, n, 1);
		GetComponent<Rigidbody2D>().AddForce (new Vector2 (Random.Range (-100f, 100f), Random.Range (-100f, 100f)));
	}
}
