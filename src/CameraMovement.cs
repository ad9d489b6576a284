/*
 * Camera follower on x: Awake stores the starting x gap between camera and player, and each frame
 * before game over the camera eases toward the player's x plus that gap.
 */
using UnityEngine;
using Assets.Scripts;

public class CameraMovement : MonoBehaviour {

	public Transform player;
	public float speed;
	
	float offset;
	
	// Use this for initialization
	void Awake () 
	{
		offset = transform.position.x - player.position.x;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (GameManager.Instance.CurrentGameState != GameState.GameOver && GameManager.Instance.CurrentGameState != GameState.GameOverPrep)

			{
				// Moves only when behind that target, so the view never scrolls back left when the
				// player does.
				if (transform.position.x < player.position.x + offset)
				{
					Vector3 v = transform.position;
					v.x = (player.position.x + offset);
					transform.position = Vector3.Lerp (transform.position, v, Time.deltaTime * speed);
				}
			}
	}
}
