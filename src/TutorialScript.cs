/*
 * Pages through tutorial panels, keeping only the one at currentTNum active, and writes the page
 * label each frame. SkipButton hides the panel; while the stored flag is still 0, it also sets the
 * flag to 1 and switches GameManager to Tutorial.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts;

public class TutorialScript : MonoBehaviour {

	public GameObject[] tutorials;
	public GameObject tutorialPanel;

	public Text pageText;

	int currentTNum;

	// Use this for initialization
	void Start () {


		currentTNum = 0;

		DisplayTutorial ();

	}
	
	// Update is called once per frame
	void Update () {
		
		if (pageText != null) {
			pageText.text = (currentTNum + 1).ToString() + " / 3";
		} else {

			Debug.Log (transform.name);
		}
	}
		
	public void SkipButton(){
		
		tutorialPanel.SetActive (false);
		
		if(PlayerPrefs.GetInt(Constants.showTutorialAtBegining) == 0)
		{
			PlayerPrefs.SetInt(Constants.showTutorialAtBegining, 1);
			GameManager.Instance.CurrentGameState = GameState.Tutorial;
		}
		
	}

	/// <summary>
	/// Type 0 steps back and wraps to the last page. Any other value steps forward and wraps by
	/// modulo, so with three pages, page 2 goes to 0.
	/// </summary>
	public void NextButton(int type){
		
		//if left button
		if (type == 0) {
			currentTNum--;

			if (currentTNum < 0) {
				currentTNum = tutorials.Length-1;
			}
		} 
		//right button
		else {
			currentTNum++;

			currentTNum %= tutorials.Length;
		}

		DisplayTutorial ();
	}

	void DisplayTutorial(){

		for (int i = 0; i < tutorials.Length; i++) {
			if (i != currentTNum) {
				tutorials [i].SetActive (false);
			} else {
				tutorials [i].SetActive (true);
			}
		}
	}
	
}
