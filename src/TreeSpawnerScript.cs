/*
 * Places trees ahead of the camera. The spawner sits at Tree_1st's height and spawns one random
 * tree whenever the camera's right edge passes its x. Before each spawn it moves to a random x
 * whose spread widens as the score rises.
 */
using UnityEngine;
using Assets.Scripts;

public class TreeSpawnerScript : MonoBehaviour {

	private bool inactive;
	public GameObject [] trees;
	public float leftRangeOffset;
	public float rightRangeOffset;
	public float maxRightRange;
	
	// Use this for initialization
	void Start () 
	{
		inactive = false;
		
		GameObject refObj = GameObject.Find ("Tree_1st");
		
		Vector3 refPos = transform.position;
		refPos.y = refObj.transform.position.y;
		refPos.x = GameManager.Instance.getCameraRight ();
		transform.position = refPos;
		
		inactive = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (GameManager.Instance.getCameraRight () > transform.position.x)
		{
			inactive = false;
		}
		
		if (!inactive)
		{
			RandomPosX ();
			SpawnTree ();
			
			inactive = true;
		}		
	}
	
	void RandomPosX ()
	{
		float lowRange = GameManager.Instance.getCameraRight () + leftRangeOffset;
		// Must run before highRange is set, so the spread matches the current score.
		IncreaseCurRangeRange ();
		float highRange = lowRange + rightRangeOffset;
		
		float newPosX = Random.Range (lowRange, highRange);
		
		// Never steps back, so trees keep advancing rightward.
		if (newPosX < transform.position.x)
		{
			newPosX = transform.position.x;
		}
		
		Vector3 refPos = transform.position;
		refPos.x = newPosX;
		transform.position = refPos;
	}
	
	void SpawnTree()
	{
		if (trees != null)
		{
			int randomIndex = Random.Range (0, trees.Length);
			Instantiate (trees[randomIndex], transform.position, Quaternion.identity);
		}
	}
	
	/// <summary>
	/// With maxRightRange 10, a score at 40% of maxScore gives 5, and at 80% or more it gives the
	/// full 10.
	/// </summary>
	void IncreaseCurRangeRange()
	{
		// made the score go increasingly harder
		rightRangeOffset = Mathf.Lerp (0, maxRightRange, Mathf.InverseLerp (0, Constants.maxScore * 0.8f, GameManager.Instance.GetScore ()));
	}
}
