/*
 * Drives one large cat portrait through four states: 0 locked, 1 unlocked, 2 ready to unlock, 3
 * coming soon. Each state sets the locked-label widget, the dialogue panel, a TextScript state and
 * the animator's "state" integer. The object's name identifies which character it is and which
 * PlayerPrefs key it uses. DisplayBigCat re-reads the state from that key on every redraw. Redraws
 * happen in Start and in any Update after SetRefreshDisplay(true).
 */
using UnityEngine;
using Assets.Scripts;

public class BigCatScript : MonoBehaviour {
	/// <summary>
	/// Overwritten by GetInitialState on every DisplayBigCat, so a value set here lasts only if
	/// UpdatePlayerPrefs also saved it.
	/// </summary>
	public int state;
	public GameObject lockedText;
	public TextScript displayText;
	public GameObject dialoguePanel;
	public Animator myAnimator;
	private int myCharNum;
	public BigCatManager bigCatManager;
	
	private bool refreshDisplay;
	

	// Use this for initialization
	void Awake() {

	}
	
	void Start () {
		DisplayBigCat();
	}
	
	// Update is called once per frame
	void Update () {
		if(refreshDisplay) {
			DisplayBigCat();
		}
	}
	
	public void SetCatState(int myState){
		state = myState;
		
		// Persists under the key matched by this object's name; the orange cat (any unmatched
		// name) saves nothing.
		UpdatePlayerPrefs(state);
	}
	
	public int GetCatState(){
		return state;
	}
	
	/// <summary>
	/// Must run before any use of myCharNum, which the price lookup in DisplayBigCat relies on. Cat
	/// 4 is always state 3 and any other name is always state 1, whatever is saved.
	/// </summary>
	private void GetInitialState() {
		string name = this.transform.name;
		switch (name) {
		case "Image_Big Cat_1":
			myCharNum = 1;
			state = PlayerPrefs.GetInt(Constants.charState_1);
			Debug.Log(Constants.charState_1 + " 's state is " + state);
			break;
		case "Image_Big Cat_2":
			myCharNum = 2;
			state = PlayerPrefs.GetInt(Constants.charState_2);
			Debug.Log(Constants.charState_2 + " 's state is " + state);
			break;
		case "Image_Big Cat_3":
			myCharNum = 3;
			state = PlayerPrefs.GetInt(Constants.charState_3);
			Debug.Log(Constants.charState_3 + " 's state is " + state); 
			break;
		case "Image_Big Cat_4":
			myCharNum = 4;
			state = 3;
			break;
		default:
			myCharNum = 0;
			state = 1;
			Debug.Log("I'm orange cat!");
			break;
		}
	}
	
	public void SetRefreshDisplay(bool state) {
		this.refreshDisplay = state;
	}
	
	public void DisplayBigCat() {
		// Clearing the flag first means Update redraws once per SetRefreshDisplay(true) call.
		this.refreshDisplay = false;
		GetInitialState();
		Debug.Log(this.transform.name + "'s state is " + state);
		switch(state) {
			case 0:
				Debug.Log("Case 0");
				lockedText.SetActive(true);
			
				if(lockedText.GetComponent<LockedTextScript>()!=null)
				{
					lockedText.GetComponent<LockedTextScript>().Locked();
				}
				dialoguePanel.SetActive(true);
				displayText.SetState(0);
				myAnimator.SetInteger("state", 0);
				break;
			case 1:
				Debug.Log("Case 1");
				
				if(lockedText.GetComponent<LockedTextScript>()!=null)
				{
					lockedText.SetActive(false);
				}
				dialoguePanel.SetActive(true);
				displayText.SetState(1);
				myAnimator.SetInteger("state", 1);
				break;
			case 2:
				Debug.Log("Case 2");
				// The price comes from the manager's requirement array indexed by this cat's
				// number.
				string priceAmount = bigCatManager.GetUnlockNum(1, myCharNum).ToString();
				if(lockedText.GetComponent<LockedTextScript>()!=null)
				{
					lockedText.GetComponent<LockedTextScript>().ReadyToUnlock(priceAmount);
				}
				dialoguePanel.SetActive(false);
				displayText.SetState(2);
				myAnimator.SetInteger("state", 2);
				break;
			case 3:
				Debug.Log("Case 3");
				if(lockedText.GetComponent<LockedTextScript>()!=null)
				{
					lockedText.SetActive(true);
					lockedText.GetComponent<LockedTextScript>().ComingSoon();
				}
				dialoguePanel.SetActive(true);
				displayText.SetState(3);
				myAnimator.SetInteger("state", 0);
				break;
		}
	}
	
	private void UpdatePlayerPrefs(int state) {
		string name = this.transform.name;
		switch (name) {
		case "Image_Big Cat_1":
			PlayerPrefs.SetInt(Constants.charState_1, state);
			Debug.Log("Update PlayerPrefs "+ Constants.charState_1 + " to " + state);
			break;
		case "Image_Big Cat_2":
			PlayerPrefs.SetInt(Constants.charState_2, state);
			Debug.Log("Update PlayerPrefs "+ Constants.charState_2 + " to " + state);
			break;
		case "Image_Big Cat_3":
			PlayerPrefs.SetInt(Constants.charState_3, state);
			Debug.Log("Update PlayerPrefs "+ Constants.charState_3 + " to " + state);
			break;
		case "Image_Big Cat_4":
			PlayerPrefs.SetInt(Constants.charState_4, state);
			Debug.Log("Update PlayerPrefs "+ Constants.charState_4 + " to " + state);
			break;
		default:
			Debug.Log("I'm orange cat!");
			break;
		}
	}
	
}
