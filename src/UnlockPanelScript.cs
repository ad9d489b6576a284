using UnityEngine;
using UnityEngine.UI;

public class UnlockPanelScript : MonoBehaviour {

	public GameObject orangeCat;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void BackToGameOver(){

		gameObject.SetActive (false);
	}

	public void ActiveOrangeCat(){
		
		orangeCat.SetActive (true);
		// Re-initialise on every activation so the chosen cat and particle settings are current.
		orangeCat.GetComponent<UnlockPanelOrangeCatScript> ().Initialize ();
	}
}
