/*
 * Every four seconds, swaps the speech text among lines chosen by state: 0 locked, 1 unlock, 2 a
 * single empty line and 3 coming soon. SetState only stores the value, so a change shows at the
 * next RandomWords.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TextScript : MonoBehaviour {

	public Text text;
	string curWords;

	public string[] whatToSay;
	int curWordNum;
	[TextArea(1,2)]
	public string lockedWords1;
	[TextArea(1,2)]
	public string lockedWords2;
	[TextArea(1,2)]
	public string unlockWords1;
	[TextArea(1,2)]
	public string unlockWords2;
	[TextArea(1,2)]
	public string unlockWords3;
	[TextArea(1,2)]
	public string comingSoonWords1;
	[TextArea(1,2)]
	public string comingSoonWords2;

	public int state;

	public BigCatManager bigCatManager;

	// Use this for initialization
	void Awake () {
		
		// Called once here so there is text before the first repeat at 0.5 seconds.
		RandomWords ();
	}

	void Start () {
		
		InvokeRepeating ("RandomWords", 0.5f, 4f);
	}
	
	// Update is called once per frame
	void Update () {
		
		text.text = curWords;
	}

	void SetLockedWords(){
		
		// The grandparent's name picks the index passed to GetUnlockNum. Any other name leaves
		// lockedWords2 unchanged.
		String name = transform.parent.transform.parent.name;

		switch (name) {
		case "Image_Big Cat_0":
			lockedWords2 = "$ " + bigCatManager.GetUnlockNum(1,0) + " to Unlock!";
			Debug.Log ("lockedWords2 is " + lockedWords2);
			break;
		case "Image_Big Cat_1":
			lockedWords2 = "$ " + bigCatManager.GetUnlockNum(1,1) + " to Unlock!";
			Debug.Log ("lockedWords2 is " + lockedWords2);
			break;
		case "Image_Big Cat_2":
			lockedWords2 = "$ " + bigCatManager.GetUnlockNum(1,2) + " to Unlock!";
			Debug.Log ("lockedWords2 is " + lockedWords2);
			break;
		case "Image_Big Cat_3":
			lockedWords2 = "$ " + bigCatManager.GetUnlockNum(1,3) + " to Unlock!";
			Debug.Log ("lockedWords2 is " + lockedWords2);
			break;
		case "Image_Big Cat_4":
			lockedWords2 = "$ " + bigCatManager.GetUnlockNum(1,4) + " to Unlock!";
			Debug.Log ("lockedWords2 is " + lockedWords2);
			break;
		}
	}

	void RandomWords(){

		// Any other state keeps whatToSay as it was.
		switch (state) {
		case 0:

			SetLockedWords ();

			whatToSay = new string[] {
				lockedWords1,
				lockedWords2
			};
			break;
		
		case 1:
			
			whatToSay = new string []
			{
				unlockWords1,
				unlockWords2,
				unlockWords3
			};
			break;

		case 2:

			whatToSay = new string []
			{
				String.Empty
			};
			break;	

		case 3:

			whatToSay = new string []
			{
				comingSoonWords1,
				comingSoonWords2

			};
			break;

		}


		int s = UnityEngine.Random.Range (0, whatToSay.Length);

		// Avoids repeating the last pick by stepping to the next index with wrap-around. With two
		// lines and a last pick of 1, drawing 1 gives 2 % 2 = 0; with one line, the pick stays 0.
		if (s == curWordNum) {
			s += 1;
			s %= whatToSay.Length;
		}

		curWords = whatToSay [s];
		curWordNum = s;

	}

	public void SetState(int curState){
		state = curState;
	}
}
