/*
 * Background layer that moves against the PLAYERS object's horizontal velocity, halts when the
 * game prepares to end, and destroys itself once well past the camera's left edge.
 */
using UnityEngine;
using Assets.Scripts;

public class ParallaxScript : MonoBehaviour {

	GameObject refObj;
	public float moveScale;

	// Use this for initialization
	void Start () 
	{
		refObj = GameObject.Find ("PLAYERS");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (refObj != null)
		{
			if (refObj.GetComponent<Rigidbody2D>() != null)
			{
				// When the player moves right, the layer slides left at moveScale times the
				// player's speed. When the player moves left, it drifts at only 5% of that.
				if (refObj.GetComponent<Rigidbody2D>().velocity.x > 0)
				{
					Vector3 vel = GetComponent<Rigidbody2D>().velocity;
					vel.x = -1 * refObj.GetComponent<Rigidbody2D>().velocity.x * moveScale;
					GetComponent<Rigidbody2D>().velocity = vel;
				}
				else if (refObj.GetComponent<Rigidbody2D>().velocity.x < 0)
				{
					Vector3 vel = GetComponent<Rigidbody2D>().velocity;
					vel.x = -0.05f * refObj.GetComponent<Rigidbody2D>().velocity.x * moveScale;
					GetComponent<Rigidbody2D>().velocity = vel;
				}
			}
		}

		// make sure the pebbles aren't choke each other
		if (GameManager.Instance.CurrentGameState == GameState.GameOverPrep)
		{
			Vector3 vel = Vector3.zero;
			GetComponent<Rigidbody2D>().velocity = vel;
		}

		// destroy when at far left
		if (transform.position.x + (GetComponent<Renderer>().bounds.size.x * 1.5f) < GameManager.Instance.getCameraLeft())
		{
			// Triggers once x plus 1.5 sprite widths is left of the camera edge.
			Destroy (gameObject);
		}
	}
}
