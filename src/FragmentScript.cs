/*
 * Fragment piece launched by CharacterScript: SetParticle makes its body dynamic, gives it a
 * random uniform scale and pushes it once with a random force.
 */
using UnityEngine;

public class FragmentScript : MonoBehaviour {

	public float minScale;
	public float maxScale;
	
	public float minXForce;
	public float maxXForce;
	public float minYForce;
	public float maxYForce;
	
	public int minSpawnNum;
	public int maxSpawnNum;

	public void SetParticle (float f)
	{
		GetComponent<Rigidbody2D>().isKinematic = false;

		float n = Random.Range (minScale, maxScale);
		transform.localScale = new Vector3 (n, n, 1);
		
		float x = Random.Range (minXForce, maxXForce);
		float y = Random.Range (minYForce, maxYForce);
		// Both axes are scaled by f, so a faster impact throws fragments farther.
		Vector2 _force = new Vector2 (x * f, y * f);
		GetComponent<Rigidbody2D>().AddForce (_force);
	}
}
