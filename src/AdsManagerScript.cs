/*
 * Runs one persistent Unity Ads helper that shows plain and rewarded ads and paces them with two
 * countdowns. Rewarded ads report back through a ShowOptions callback, and only a Finished result
 * calls GameManager to grant coins. Pop-up pacing lives in the "AdsCounter" PlayerPrefs value:
 * Count lowers it, PopUpAds shows an ad once it is zero or below, and resetCounter refills it from
 * the best score. Reward pacing is an in-memory counter that reduceRewardAdsWaitPeriod steps and
 * ifShowRewardAds tests.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdsManagerScript : MonoBehaviour {

    //Ads
    public int adsWaitPeriod;
    public int minAdsWaitPeriod;
    public int maxAdsWaitPeriod;
	public int initialWaitPeriod;

	public int rewardAdsWaitPeriod;
	[SerializeField]
	private int curRewardAdsWaitTime;
	
    [SerializeField]
    private string adIdIOS = "YOUR_IOS_GAME_ID"; // Replace with Game ID
    [SerializeField]
    private string adIdGoogle = "YOUR_ANDROID_GAME_ID";

	// Use this for initialization
	void Awake (){
		// Keeps this object, and with it the ad callbacks' target, alive across scene loads.
		DontDestroyOnLoad(transform.gameObject);
        
    // Initialize the Ads service:
    if (Advertisement.isSupported) {
        Advertisement.Initialize (adIdGoogle, true);
    }
	}

	void Start () {
		
		curRewardAdsWaitTime = rewardAdsWaitPeriod;
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}

	public void ShowAds(){

        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
	}

	public void ShowFreeCoinsAds(string zone = "")
	{
        // An empty zone is passed to the ads calls as null rather than as an empty placement name.
        if (zone == string.Empty) {
            zone = null;
        }

        var options = new ShowOptions();
        options.resultCallback = FreeCoinsAdCallbackhandler;
        
        // If the placement is not ready, nothing is shown, the callback never runs and no coins
        // are given.
        if (Advertisement.IsReady(zone))
        {
            Advertisement.Show (zone, options);
        }
	}
    
    public void ShowDoubleCoinsAds(string zone = "")
    {
        if (zone == string.Empty) {
            zone = null;
        }

        var options = new ShowOptions();
        options.resultCallback = DoubleCoinsAdCallbackhandler;

        if (Advertisement.IsReady(zone))
        {
            Advertisement.Show (zone, options);
        }
    }
    
    private void FreeCoinsAdCallbackhandler (ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                Debug.Log ("Ad Finished. Player receives random coins.");
                GameManager.Instance.GiveRandomRewardCoins();
                break;
            case ShowResult.Skipped:
                Debug.Log ("Ad Skipped. No Reward");
		break;
            case ShowResult.Failed:
                Debug.Log ("Ad Failed. Show Error Window");
		break;
        }
    }
    
       private void DoubleCoinsAdCallbackhandler (ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                Debug.Log ("Ad Finished. Player receives double coins.");
                GameManager.Instance.GiveDoubleRewardCoins();
                break;
            case ShowResult.Skipped:
                Debug.Log ("Ad Skipped. No Reward");
		break;
            case ShowResult.Failed:
                Debug.Log ("Ad Failed. Show Error Window");
		break;
        }
    }

	void FirstLanuchAds(){
		adsWaitPeriod = initialWaitPeriod;

		PlayerPrefs.SetInt ("AdsCounter", adsWaitPeriod);
	}

	void PopUpAds(){

		// PlayerPrefs.GetInt returns 0 for a missing key, so a counter that was never seeded is
		// already due.
		if (PlayerPrefs.GetInt ("AdsCounter") <= 0) {

			ShowAds();

			resetCounter ();
		}
	}

	void resetCounter(){

		//determine which period to use by recent score
		int hs = PlayerPrefs.GetInt ("Highest Score");

		// Higher best scores give shorter waits: InverseLerp(100, 0, hs) is 1 at score 0 and 0 at
		// 100 or more. With min 3 and max 8, a best score of 50 gives 5.5, floored to 5.
		adsWaitPeriod = Mathf.FloorToInt(Mathf.Lerp (minAdsWaitPeriod, maxAdsWaitPeriod, Mathf.InverseLerp (100, 0,hs)));

		PlayerPrefs.SetInt ("AdsCounter",adsWaitPeriod);
	}

	public void Count(){
		int count = PlayerPrefs.GetInt ("AdsCounter");

		count--;

		PlayerPrefs.SetInt ("AdsCounter", count);
	}

	//Call this to pause the game while ad is playing
	IEnumerator WaitForAd () 
	{
	    // Saves the time scale to restore afterwards; the first yield lets a frame pass before
	    // isShowing is polled, and the loop waits until the ad closes.
	    float currentTimeScale = Time.timeScale;
	    Time.timeScale = 0f;
	    
	    yield return null;
	
	    while (Advertisement.isShowing)
	        yield return null;
	
	    Time.timeScale = currentTimeScale;
	}

	//Reduce wait period for next ads
	public void reduceRewardAdsWaitPeriod()
	{
		// Counts down to 0, then wraps: with a period of 3, successive calls give 2, 1, 0, then 3
		// again, and ifShowRewardAds is true only at 0.
		if (curRewardAdsWaitTime != 0) {
			curRewardAdsWaitTime--;
		} else {
			curRewardAdsWaitTime = rewardAdsWaitPeriod;
		}
	}

	public bool ifShowRewardAds(){
		
		if(curRewardAdsWaitTime == 0)
		{
			return true;
		}
		
		return false;
	}
}
