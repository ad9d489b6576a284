using UnityEngine;

/// <summary>
/// Shows the game-over ad buttons when they have something to give.
/// </summary>
public class ButtonScript : MonoBehaviour {

	public GameObject watchFreeCoinsAdsButton;
	public GameObject watchDoubleCoinsAdsButton;

	public void CheckWatchFreeCoinsAdsVisibility()
	{
		// Free coins wait for the reward-ad cycle in AdsManagerScript.
		AdsManagerScript adsManager = GameObject.Find("AdsManager").GetComponent<AdsManagerScript>();
		watchFreeCoinsAdsButton.SetActive(adsManager.ifShowRewardAds());
	}

	public void CheckWatchDoubleCoinsAdsVisibility()
	{
		// Doubling only makes sense when the round scored.
		watchDoubleCoinsAdsButton.SetActive(GameManager.Instance.GetScore() > 0);
	}
}
