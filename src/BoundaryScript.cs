using UnityEngine;

public class BoundaryScript : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		Vector3 refPos = transform.position;
		// Kept half a unit left of the camera's left edge at start.
		refPos.x = GameManager.Instance.getCameraLeft () - .5f;
		transform.position = refPos;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
