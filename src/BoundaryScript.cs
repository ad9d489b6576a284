using UnityEngine;

public class BoundaryScript : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		Vector3 refScale = transform.position;
		// Kept half a unit left of the camera's left edge at start.
		refScale.x = GameManager.Instance.getCameraLeft () - .5f;
		transform.position = refScale;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
