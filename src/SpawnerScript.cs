/*
 * Spawns objects ahead of the camera. The spawner waits at the right edge, and when the camera's
 * right edge passes it, it spawns one random prefab. In random mode it first jumps to a random x
 * ahead; in fixed mode it spawns in place, then steps on by one prefab width. Between spawns it
 * parks at the right end of the last spawned object.
 */
using UnityEngine;

public class SpawnerScript : MonoBehaviour {
	
	public GameObject [] objects;
	public GameObject refObj;
	private bool inactive;
	public float leftRangeOffset;
	public float rightRangeOffset;
	public float smallDistOffset;
	public bool useRandomPos;
	GameObject curObj;

	// Use this for initialization
	void Start () 
	{
		inactive = false;
		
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
			if (useRandomPos)
			{
				RandomPosX ();
				Spawn ();
			}
			else
			{
				Spawn ();
				FixedPosX ();
			}
			
			inactive = true;
		}
		else
		{
			// fit the next platform move
			Vector3 refPos = transform.position;
			if (curObj != null)
			{
				// An object at x 10 with width 4 and smallDistOffset 0.5 puts the spawner at 13.5.
				refPos.x = curObj.transform.position.x + (curObj.GetComponent<Renderer>().bounds.size.x * 1) - smallDistOffset;
			}
			transform.position = refPos;
		}
	}
	
	void FixedPosX()
	{
		// fit the next platform move
		Vector3 refPos = transform.position;

		// Plan B
		refPos.x = transform.position.x + objects[0].GetComponent<Renderer>().bounds.size.x - smallDistOffset;
		transform.position = refPos;
	}
	
	void RandomPosX ()
	{
		// Plan A
		float lowRange = GameManager.Instance.getCameraRight () + leftRangeOffset;
		float highRange = lowRange + GameManager.Instance.getCameraWidth () - rightRangeOffset;
		
		float newPosX = Random.Range (lowRange, highRange);
		
		// Keeps each new spawn at least smallDistOffset beyond the current spot.
		if (newPosX < (transform.position.x + smallDistOffset))
		{
			newPosX = transform.position.x + smallDistOffset;
		}
		
		Vector3 refPos = transform.position;
		refPos.x = newPosX;
		transform.position = refPos;
	}
	
	void Spawn()
	{
		if (objects != null)
		{
			// random pick
			int temp = Random.Range(0, objects.Length);
			// The integer Range excludes the length, so any index can be picked.
			curObj = Instantiate (objects[temp], transform.position, Quaternion.identity) as GameObject;
		}
	}
}
