/*
 * Shows up to three branch icons for the current ammo count while the game runs, and hides the
 * whole object once GameManager reports game over. Other scripts change the count with AddBranch
 * and RemoveBranch, test it with isEmpty and isFull, and call pops for a brief enlarge effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BranchAmmoScript : MonoBehaviour {

	public GameObject[] branches;
	int branchNum;
	bool isPop;

	// Use this for initialization
	void Start () {
		// Starts at three, the value isFull checks against.
		branchNum = 3;	
		gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		
		if (!GameManager.Instance.isGameover())
    	{
	    	Display();
    
	    	if (isPop)
	    	{
	    		StartCoroutine(StartPop());
	    	}
	    }
    	else
    	{
    		Hide();
    	}
	}

	public void AddBranch(int n){
		branchNum += n;
	}

	public void RemoveBranch(int n){
		branchNum -= n;
	}

	public bool isEmpty(){
		bool temp = false;

		if (branchNum <= 0) {
			temp = true;
		}

		return temp;
	}

	public bool isFull()
	{
		bool temp = false;
		
		if (branchNum >= 3)
		{
			temp = true;
		}
		
		return temp;
	}

	public void pops()
	{
		isPop = true;
	}
	
	IEnumerator StartPop()
	{
		// Scales up to 0.6 for 0.1 seconds, then back to 0.5.
		transform.localScale = new Vector3(0.6f, 0.6f, 1);
		yield return new WaitForSeconds(0.1f);

		transform.localScale = new Vector3(0.5f, 0.5f, 1);
		
		isPop = false;
	}
	

	void Display()
	{
		if(branchNum == 0)
		{
			foreach (GameObject b in branches)
			{
				b.SetActive(false);
			}
		}
		else if(branchNum == 1)
		{
			branches[0].SetActive(true);
			
			branches[1].SetActive(false);
			branches[2].SetActive(false);
		}
		else if (branchNum == 2)
		{
			branches[0].SetActive(true);
			branches[1].SetActive(true);

			branches[2].SetActive(false);
		}
		else
		{
			branches[0].SetActive(true);
			branches[1].SetActive(true);
			branches[2].SetActive(true);
		}
	}
	
	void Hide(){
		gameObject.SetActive(false);
	}
}
