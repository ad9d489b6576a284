/*
 * Label widget that LockedTextScript switches between locked, ready-to-unlock and coming-soon
 * looks. Each state sets the caption, replaces the image tint with a colour at 0.75 alpha, and
 * turns the button on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockedTextScript : MonoBehaviour {
	public Text text;
	public RawImage myself;
	public Button myButton;
	public Animator myAnimator;
	public Text priceAmountText;
	public bool setReadyToUnlockAnimation;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Locked()
	{
		text.text = "LOCKED";
		Color tmpColor = myself.color;
		tmpColor = Color.red;
		tmpColor.a = 0.75f;
		myself.color = tmpColor;
		// Disabling the Button component leaves it visible but ignores clicks; only ReadyToUnlock
		// enables it.
		myButton.enabled = false;
	    myAnimator.SetBool("ReadyToUnlock",false);
	}
	
	public void ReadyToUnlock(string priceAmount) {
		Debug.Log("Ready to Unlock "+ this.transform.name);
		text.text = "READY TO UNLOCK!";
		Color tmpColor = myself.color;
		tmpColor = Color.green;
		tmpColor.a = 0.75f;
		myself.color = tmpColor;
		myButton.enabled = true;
		myAnimator.SetBool("ReadyToUnlock",true);
		// The price string is shown as given; it is built by BigCatScript from GetUnlockNum.
		priceAmountText.text = priceAmount;
	}
	
	public void ComingSoon()
	{
		text.text = "Coming Soon!";
		Color tmpColor = myself.color;
		tmpColor = Color.yellow;
		tmpColor.a = 0.75f;
		myself.color = tmpColor;
		// The "ReadyToUnlock" animator flag is left as it was, unlike in Locked.
		myButton.enabled = false;
	}
}
