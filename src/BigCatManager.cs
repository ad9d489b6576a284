/*
 * Tracks which large cat portrait is selected and keeps each character's lock state, coin price
 * and unlock flow in step with PlayerPrefs. Start loads the saved selection, and SetBigCatsState
 * pushes the saved states into each BigCatScript (which writes them back). UnlockChars moves
 * characters between locked (0) and ready-to-unlock (2) against the coin total. Taps go through
 * CharacterChange, which cycles the selection, or through OpenConfirmPanel and then
 * UnlockCharButtonAction, which unlocks, saves the selection, charges the price from GetUnlockNum
 * and shows the unlock panel. A changed cat redraws on its next Update through SetRefreshDisplay.
 */
using UnityEngine;
using Assets.Scripts;

public class BigCatManager : MonoBehaviour {
	public GameObject[] bigCats;
	/// <summary>
	/// Index into bigCats; it wraps around in GoToNextBigCat and is saved as the current cat only
	/// when the cat at that index has state 1.
	/// </summary>
	private int curChoseBigCat;
	
	//control 
	public GameObject unlockCharPanel;
	public GameObject UnlockCharConfirmPanel;
	
	private SocialManagerScript socialManager;
	
	//Unlock value
	public int[] unlockCharTotalCoinReqs;

	// Use this for initialization
	void Start () {
		// PlayerPrefs.GetInt yields 0 for a missing key, so a first run starts on index 0, which
		// SetBigCatsState always sets to state 1.
		curChoseBigCat = PlayerPrefs.GetInt(Constants.currentCat);
		socialManager=GameObject.Find("Manager_Social").GetComponent<SocialManagerScript>();
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	public void DisplayBigCat() {
		// Selection works by GameObject name, e.g. index 2 shows only "Image_Big Cat_2"; if no
		// name matches, every cat is hidden.
		string catName = "Image_Big Cat_"+curChoseBigCat.ToString();
		foreach(GameObject bigCatInstance in bigCats) {
			if(bigCatInstance.name==catName) bigCatInstance.SetActive(true);
			else bigCatInstance.SetActive(false);
		}
	}
	
	/// <summary>
	/// Copies saved states onto bigCats 1 to 4 by array position. Only values 0 to 2 (and 3 for the
	/// fourth) are applied; any other saved value leaves that cat untouched.
	/// </summary>
	public void SetBigCatsState() {
		int charState_1 = PlayerPrefs.GetInt(Constants.charState_1);
		int charState_2 = PlayerPrefs.GetInt(Constants.charState_2);
		int charState_3 = PlayerPrefs.GetInt(Constants.charState_3);
		int charState_4 = PlayerPrefs.GetInt(Constants.charState_4);
		
	      
		//orange cat
		bigCats[0].GetComponent<BigCatScript>().SetCatState(1);
		
		//chr 1
      	if(charState_1 == 0 ) {
			bigCats[1].GetComponent<BigCatScript>().SetCatState(0);
      	}
      	else if(charState_1 == 1){
      		bigCats[1].GetComponent<BigCatScript>().SetCatState(1);
      	}
		else if(charState_1 == 2){
			bigCats[1].GetComponent<BigCatScript>().SetCatState(2);
		}
			
		//chr 2
		if(charState_2 == 0 ) {
			bigCats[2].GetComponent<BigCatScript>().SetCatState(0);
		}
		else if(charState_2 == 1) {
			bigCats[2].GetComponent<BigCatScript>().SetCatState(1);
		}
		else if(charState_2 == 2) {
			bigCats[2].GetComponent<BigCatScript>().SetCatState(2);
		}
			
		//chr 3	
		if(charState_3 == 0 ) {
			bigCats[3].GetComponent<BigCatScript>().SetCatState(0);
		}
		else if(charState_3 == 1) {
			bigCats[3].GetComponent<BigCatScript>().SetCatState(1);
		}
		else if(charState_3 == 2) {
			bigCats[3].GetComponent<BigCatScript>().SetCatState(2);
		}
			
		//chr 4	
		if(charState_4 == 0 ) {
			bigCats[4].GetComponent<BigCatScript>().SetCatState(0);
		}
		else if(charState_4 == 1) {
			bigCats[4].GetComponent<BigCatScript>().SetCatState(1);
		}
		else if(charState_4 == 2) {
			bigCats[4].GetComponent<BigCatScript>().SetCatState(2);
		}
		else if(charState_4 == 3) {
			bigCats[4].GetComponent<BigCatScript>().SetCatState(3);
		}
	}
	public void CharacterChange() {
		// Tapping cycles the selection only when the shown cat's state is 0 to 3, and the redraw
		// flag goes to the newly selected cat.
		int state = bigCats[curChoseBigCat].GetComponent<BigCatScript>().GetCatState();
		if(state == 0 || state == 1 || state == 2 || state == 3) {
			GoToNextBigCat();
			UpdateCurUseCat();
			bigCats[curChoseBigCat].GetComponent<BigCatScript>().SetRefreshDisplay(true);
		}
	}
	
	private void GoToNextBigCat() {
		//if tap bigcat for first time
		if(GameManager.Instance.tapFingerRef!=null)
		{
			Destroy(GameManager.Instance.tapFingerRef);
			PlayerPrefs.SetInt(Constants.showTapBigCatTutorial,1);
		}
		// Wraps modulo the array length, e.g. with 5 cats index 4 goes to 5 % 5 = 0.
		int numOfBigCat = bigCats.Length;
		curChoseBigCat++;
		curChoseBigCat = curChoseBigCat % numOfBigCat;
		Debug.Log("CharChoose is: " + curChoseBigCat);
	}
	
	//only charState == 2 action will be called
	public void UnlockCharButtonAction() {
		CloseConfirmPanel();
		// The confirm panel closes first whatever the state, and the unlock runs only from state
		// 2.
		int state = bigCats[curChoseBigCat].GetComponent<BigCatScript>().GetCatState();
		if(state == 2) {
			// UnlockBigCat must run before UpdateCurUseCat, because the latter saves the selection
			// only once the state has become 1.
			UnlockBigCat();
			UpdateCurUseCat();
			bigCats[curChoseBigCat].GetComponent<BigCatScript>().SetRefreshDisplay(true);
			ReduceMoney();
			OpenUnlockCharPanel();
		}
	}
	
	public void UpdateCurUseCat() {
		if(bigCats[curChoseBigCat].GetComponent<BigCatScript>().GetCatState() == 1) {
			// A locked, ready or coming-soon cat can be viewed but is never stored as the cat in
			// use.
			PlayerPrefs.SetInt(Constants.currentCat, curChoseBigCat);
		}
	}
	
	public void RefreshBigCat() {
		bigCats[curChoseBigCat].GetComponent<BigCatScript>().SetRefreshDisplay(true);
	}
	
	private void ReduceMoney() {
		// Charges the type-1 price for the selected index through a negative AddTotalScore, e.g. a
		// requirement of 500 subtracts 500.
		int unlockNum = GetUnlockNum(1, curChoseBigCat);
		GameManager.Instance.AddTotalScore(-unlockNum);
		Debug.Log("Consumes $ " + unlockNum);
	}
	
	private void UnlockBigCat() {
		Debug.Log("Unlock "  + bigCats[curChoseBigCat].name);
		bigCats[curChoseBigCat].GetComponent<BigCatScript>().SetCatState(1);
		Debug.Log("BigCatManagrt curChoseBigCat is "+curChoseBigCat);
		socialManager.UnlockCharsAchivements(curChoseBigCat);
	}
	
	//tell player that they have unlock a character
	private void OpenUnlockCharPanel() {
		unlockCharPanel.SetActive(true);
		unlockCharPanel.GetComponent<UnlockPanelScript>().ActiveOrangeCat();
	}
	
	public int GetCurChooseBigCat() {
		return curChoseBigCat;
	}
	
//  confirm panel
	public void OpenConfirmPanel() {
		UnlockCharConfirmPanel.SetActive(true);
	}
	
	public void CloseConfirmPanel() {
		UnlockCharConfirmPanel.SetActive(false);
	}
	
	/// <summary>
	/// Reads PlayerPrefs only, not the BigCatScript instances. A state 0 becomes 2 when the total
	/// score reaches unlockCharTotalCoinReqs[n], and a 2 falls back to 0 when the total drops below
	/// it. For example, with a price of 500 a total of 600 makes the character ready, and spending
	/// down to 400 relocks it. States 1 and 3 are never changed here. The array needs at least 5
	/// entries.
	/// </summary>
	public void UnlockChars() {
		
		//Char 1
	  	if(PlayerPrefs.GetInt(Constants.charState_1) == 0) {
			if(GameManager.Instance.GetTotalScores() >= unlockCharTotalCoinReqs[1]) {
				PlayerPrefs.SetInt(Constants.charState_1, 2);
	      		Debug.Log("Character 1 is ready to unlock");
			}
		}
      	else if(PlayerPrefs.GetInt(Constants.charState_1) == 2) {
			if(GameManager.Instance.GetTotalScores() < unlockCharTotalCoinReqs[1]) {
				PlayerPrefs.SetInt(Constants.charState_1, 0);
	      		Debug.Log("Character 1 is relocked");
			}
		}
      	
		//Char 2
		if(PlayerPrefs.GetInt(Constants.charState_2) == 0) {
			Debug.Log("Char 2 is locked");
			Debug.Log("Total score is" + GameManager.Instance.GetTotalScores());
			Debug.Log("Unlock requirements is " + unlockCharTotalCoinReqs[2]);
			if(GameManager.Instance.GetTotalScores() >= unlockCharTotalCoinReqs[2]) {
				PlayerPrefs.SetInt(Constants.charState_2, 2);
	      		Debug.Log("Character 2 is ready to unlock");
			}
		}
      	else if(PlayerPrefs.GetInt(Constants.charState_2) == 2) {
			if(GameManager.Instance.GetTotalScores() < unlockCharTotalCoinReqs[2]) {
				PlayerPrefs.SetInt(Constants.charState_2, 0);
	      		Debug.Log("Character 2 is relocked");
			}
		}
				
		//Char 3
	  	if(PlayerPrefs.GetInt(Constants.charState_3) == 0) {
			if(GameManager.Instance.GetTotalScores() >= unlockCharTotalCoinReqs[3]) {
				PlayerPrefs.SetInt(Constants.charState_3, 2);
	      		Debug.Log("Character 3 is ready to unlock");
			}
		}
      	else if(PlayerPrefs.GetInt(Constants.charState_3) == 2) {
			if(GameManager.Instance.GetTotalScores() < unlockCharTotalCoinReqs[3]) {
				PlayerPrefs.SetInt(Constants.charState_3, 0);
	      		Debug.Log("Character 3 is relocked");
			}
		}
 		
		//Char 4
	  	if(PlayerPrefs.GetInt(Constants.charState_4) == 0) {
			if(GameManager.Instance.GetTotalScores() >= unlockCharTotalCoinReqs[4]) {
				PlayerPrefs.SetInt(Constants.charState_4, 2);
	      		Debug.Log("Character 4 is ready to unlock");
			}
		}
      	else if(PlayerPrefs.GetInt(Constants.charState_4) == 2) {
			if(GameManager.Instance.GetTotalScores() < unlockCharTotalCoinReqs[4]) {
				PlayerPrefs.SetInt(Constants.charState_4, 0);
	      		Debug.Log("Character 4 is relocked");
			}
		}
      	
	}
	
	/// <summary>
	/// An unlockType of 0 always returns 0, and any other type returns
	/// unlockCharTotalCoinReqs[charNum]. A charNum outside 0 to 4 returns 0.
	/// </summary>
	public int GetUnlockNum(int unlockType, int charNum) {
		int num = 0;
		
		switch(charNum) {
			case 0:
				if(unlockType==0) {
				}else {
					num=unlockCharTotalCoinReqs[0];
				}
				break;
			case 1:
				if(unlockType==0) {
				}else {
					num=unlockCharTotalCoinReqs[1];
				}
				break;
			case 2:
				if(unlockType==0) {
				}else {
					num=unlockCharTotalCoinReqs[2];
				}
				break;
			case 3:
				if(unlockType==0) {
				}else {
					num=unlockCharTotalCoinReqs[3];
				}
				break;
			case 4:
				if(unlockType==0) {
				}else {
					num=unlockCharTotalCoinReqs[4];
				}
				break;
		}
		
		return num;
	}
	
}
