/*
 * Gives the transform a short pop after pops: Update starts a coroutine that scales it to 1.5 for
 * 0.1 seconds, then back to 1, and clears the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InGameScoreScript : MonoBehaviour {

	bool isPop;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (isPop)
		{
			StartCoroutine(StartPop());
		}
	}

	public void pops()
	{
		isPop = true;
	}
	
	IEnumerator StartPop()
	{
		transform.localScale = new Vector3(1.5f, 1.5f, 1);
		yield return new WaitForSeconds(0.1f);
	
		transform.localScale = new Vector3(1, 1, 1);
	
		isPop = false;
	}
}
