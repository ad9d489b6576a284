/*
 * Drives an unlock reveal for the chosen big cat. It picks the cat and particle objects from
 * bcMG's current choice and hides them, along with the name and button. The public TimeTo methods
 * play the particle burst and sounds, reveal the cat, or reset and deactivate the panel.
 * Initialize repeats Start's particle and display setup, and UnlockPanelScript calls it after
 * reactivating the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnlockPanelOrangeCatScript : MonoBehaviour {

	public ParticleSystem particle;

	private bool isPlayParticle;

	private bool isSlowStage = true;
	
	public BigCatManager bcMG;

	public GameObject[] newCats;
	private GameObject curNewCat;

	public GameObject[] newCatParticles;
	private GameObject curParticle;

	public Text catName;

	public GameObject button;

	public AudioClip shakingSound;
	public AudioClip explosionSound;
	public AudioClip finishSound;

	public AudioSource myAudio;

	// Use this for initialization
	void Start () {
		
		gameObject.SetActive(true);
		particle.startSpeed = 10;
		particle.startSize = 0.2f;

		UpdateCurrentNewCat ();
		
		catName.gameObject.SetActive (false);
		button.SetActive (false);

	}
	
	// Update is called once per frame
	void Update () {
		
		if (isPlayParticle) {
			StartCoroutine (ParticleRender ());
		}
	}

	public void TimeToPlayParticle(){
		
		particle.Play ();

		isPlayParticle = true;

	}

	public void TimeToSetOrangeCatInactive(){
		
		//Set particle as original for next time
		particle.startSpeed = 10;
		particle.startSize = 0.1f;

		isPlayParticle = false;

		isSlowStage = true;
		
		gameObject.SetActive (false);
	}

	IEnumerator ParticleRender(){
		
		// During the slow stage, each call grows startSize by deltaTime*0.1. Half a second later
		// the stage ends and the particles jump to size 0.5 and speed 30.
		if (isSlowStage) {
			particle.startSpeed = 10f;
			particle.startSize += Time.deltaTime*0.1f;
		}

		yield return new WaitForSeconds (0.5f);
		isSlowStage = false;

		particle.startSize = 0.5f;
		particle.startSpeed = 30;
	}

	public void TimeToShowNewCat(){
		
		curNewCat.SetActive (true);
		curParticle.SetActive (true);
		
		catName.transform.gameObject.SetActive (true);

		button.SetActive (true);
	}

	void UpdateCurrentNewCat(){

		Debug.Log ("curChoseBigCat in UnlockPanel is " + bcMG.GetCurChooseBigCat ());

		// The choice is treated as 1-based: choice 1 uses element 0. The loops below deactivate
		// the chosen cat and particle too, so they appear only in TimeToShowNewCat.
		curNewCat = newCats [bcMG.GetCurChooseBigCat () - 1];

		foreach (GameObject g in newCats) {
			g.SetActive (false);
		}

		curParticle = newCatParticles [bcMG.GetCurChooseBigCat () - 1];

		foreach (GameObject g2 in newCatParticles) {
			g2.SetActive (false);
		}
			
		// Choices outside 1 to 4 leave the previous name text.
		switch (bcMG.GetCurChooseBigCat()) {
		case 1:
			
			catName.text = "Ninja Cat";
			
			break;
			
		case 2:

			catName.text = "Rocket Cat";

			break;

		case 3:

			catName.text = "Pirate Cat";
			
			break;

		case 4:

			catName.text = "Iron Cat";
			
			break;
			

		}

	}

	public void Initialize(){
		particle.startSpeed = 10;
		particle.startSize = 0.2f;

		UpdateCurrentNewCat ();
		
		catName.gameObject.SetActive (false);
		button.SetActive (false);
	}


	public void TimeToPlayShakingSound(){
		
			myAudio.PlayOneShot (shakingSound);
	}

	public void TimeToPlayExplosionSound(){
		
			myAudio.PlayOneShot (explosionSound);
	}

	public void TimeToPlayFinishSound(){
		
		myAudio.PlayOneShot (finishSound);
	}
}
