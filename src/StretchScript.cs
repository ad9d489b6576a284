using UnityEngine;

public class StretchScript : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// exaggerating linear velocity squashing and stretching effect
		
		Vector2 vel = GetComponent<Rigidbody2D>().velocity;
		
		float velX = Mathf.Abs(vel.x);
		
		Vector2 scaleVal;
		// Horizontal stretch goes from 1 at rest to 1.2 at speed 20 or more; vertical goes from
		// 0.8 falling at 20 to 1.2 rising at 20, with 1 at zero.
		scaleVal.x = Mathf.Lerp (1f, 1.2f, Mathf.InverseLerp (0f, 20f, velX));
		scaleVal.y = Mathf.Lerp (.8f, 1.2f, Mathf.InverseLerp (-20f, 20f, vel.y));
		
		transform.localScale = scaleVal;
	}
}
