/*
 * Runs a reward display: RewardBegin fires both animators and picks the amount, 0 for reward coins
 * and 1 for the score. While active, Update refreshes the text and starts ShowReward, which plays
 * particles and sound once per showing, guarded by playParticle. Two seconds later, Reset hands
 * the amount to GameManager as coins to add, sets the decrease step and deactivates the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RewardPanelScript : MonoBehaviour
{

    public Text rewardCoinText;
    float waitPeriod;
    
	public Animator rewardPanelAnimator;
	public Animator rewardTextPanelAnimator;

    public ParticleSystem particle;
    private bool playParticle;

    public AudioClip coinSound;
    private AudioSource audio;
    
    private int rewardType;
     
    // Use this for initialization
    void Start()
    {
		audio = GetComponent<AudioSource>();
        playParticle = true;
    }
    
    // Update is called once per frame
    void Update()
    {
    	
    	//show how many coins you get.
    	if (rewardType == 0)
    	{
	       	rewardCoinText.text = GameManager.Instance.GetRewardCoins().ToString();
       	}
    		
    	else if (rewardType == 1)
    	{
    		rewardCoinText.text = GameManager.Instance.GetScore().ToString();
    	}

        StartCoroutine(ShowReward(2));
    }
    
    
    IEnumerator ShowReward(float waitPeriod)
    {
        if (playParticle)
        {
           PlayParticle();
           PlayCoinSound();
        }
        

        yield return new WaitForSeconds(waitPeriod);

        Reset();

    }

    void Reset()
    {
		Debug.Log("Reset Reward Panel.");
		
		if(rewardType == 0)
		{
    		GameManager.Instance.SetTotalScoresToAdd(GameManager.Instance.GetRewardCoins());
		}
		else if(rewardType == 1)
		{
			GameManager.Instance.SetTotalScoresToAdd(GameManager.Instance.GetScore());
		}

        // The step grows with the pending amount and is clamped to 0–50: 1000 gives 25 and 3000
        // gives 50. An amount of 30 gives 0.75, which truncates to 0 and is raised to 1 below.
        int decreaseAmt = (int)(Mathf.Lerp(0, 50, Mathf.InverseLerp(0,2000,GameManager.Instance.GetTotalScoresToAdd())));

        if (decreaseAmt == 0 && GameManager.Instance.GetTotalScoresToAdd() != 0)
        {
            decreaseAmt = 1;
        }
        
        GameManager.Instance.SetDecreaseAmt(decreaseAmt);
        

        StopParticle();
        
        gameObject.SetActive(false);
    }
    
    public void RewardBegin(int n)
    {
    	rewardPanelAnimator.SetTrigger("RewardBegin");
    	rewardTextPanelAnimator.SetTrigger("RewardBegin");
		rewardType = n;
    }

    /* Particle Section */
    
	void PlayParticle()
	{
	    playParticle = false;
	    // Rate, and in PlayCoinSound the volume, scale with reward coins between minCoinReward and
	    // maxCoinReward. With 10 and 50 and 30 coins, the rate is 65 and the volume 0.75.
	    particle.emissionRate = Mathf.Lerp(30,100,Mathf.InverseLerp(GameManager.Instance.minCoinReward, GameManager.Instance.maxCoinReward, GameManager.Instance.GetRewardCoins()));
		particle.Play();
	}

	void StopParticle()
	{
	    playParticle = true;
		particle.Stop();
	}
	
	void PlayCoinSound()
	{
	    if (GameManager.Instance.isPlaySoundEffect())
	    {
	        float s = Mathf.Lerp(.5f, 1f, Mathf.InverseLerp(GameManager.Instance.minCoinReward, GameManager.Instance.maxCoinReward, GameManager.Instance.GetRewardCoins()));
	        audio.PlayOneShot(coinSound, s);
	    }
	    
	}
}
