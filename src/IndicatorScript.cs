/*
 * Pins an indicator to the camera's top edge at lookAtObj's x. It sizes the indicator through
 * Utilities.Map between minScale and maxScale, using the vertical distance from the target to that
 * edge.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class IndicatorScript : MonoBehaviour {


	public GameObject lookAtObj;

	public float maxDist;
	public float minScale;
	public float maxScale;

	public Vector3 currentScale;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		//X follow, Y fixed.
		if (lookAtObj != null)
		{
			// Going through a Vector2 sets the indicator's z to 0 when it is written back.
			Vector2 pos = transform.position;

			pos.x = lookAtObj.transform.position.x;
			pos.y = GameManager.Instance.getCameraTop();

			transform.position = pos;
			
			float dist = Mathf.Abs(lookAtObj.transform.position.y -  GameManager.Instance.getCameraTop());
			
			float scale = Utilities.Map(minScale, maxScale, maxDist, 0, dist);
			
			currentScale = new Vector3(scale, scale, 1);
			transform.localScale = currentScale;
	        
	        transform.localRotation = Quaternion.identity;

		}
		
	}
}
