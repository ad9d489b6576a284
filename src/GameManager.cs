/*
 * Runs one round of the game as a per-frame state machine. Start picks the opening state from a
 * saved tutorial flag, sets the starting speed and caches the ads and social managers. Update then
 * switches on CurrentGameState: it shows the tutorial, turns touch swipes into growing branches,
 * speeds time up with score, and rolls the on-screen score toward the real one. Once
 * CurrentGameState is set to GameOverPrep, it waits for gOWaitCD after SaveGameOverTime, then
 * saves scores, unlocks achievements, shows the game-over buttons, and moves to GameOver, where
 * the coin total counts down. Other scripts reach it through Instance and call ScorePlus, the
 * reward methods and SetPauseState.
 */
using Assets.Scripts;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    [HideInInspector]
    public static GameManager Instance { get; private set; }   //singleton
    /// <summary>
    /// Public so other scripts can move the round along; nothing in this class enters GameOverPrep
    /// itself.
    /// </summary>
    public GameState CurrentGameState;
    public GameObject player;
    private int totalChrNum;

    public GameObject[] bigCats;
    /// <summary>
    /// Cleared by the first finished swipe during the tutorial, which ends the tutorial on the next
    /// frame.
    /// </summary>
    bool displayTutorial = true;
    /// <summary>
    /// Points for the next landing. It starts at 10 and grows by 10 with each ScorePlus call made
    /// while hitBranch is false.
    /// </summary>
    private int combo = 10;
    private bool canGrowBranch;
    /// <summary>
    /// True while a swipe owns currentBranch and Moved events resize it.
    /// </summary>
    private bool growBranch;
    private Vector2 startPos;
    private Vector2 direction;
    private Vector2 growPos;
    private Vector3 growScale;
    private float xGrowScale;
    private float yGrowScale;
    private float swipeLength;
    public GameObject[] branchPrefabs;
    private bool swipedOnTrunk;
    private float parentBranchYScale;
	public LayerMask touchInputMask;
    private GameObject currentBranch;
    /// <summary>
    /// Seconds GameOverPrep waits after gOTime before it saves and shows results.
    /// </summary>
    float gOWaitCD = 1.0f;
    public BranchAmmoScript branchAmmoBar;

    [HideInInspector]
    public Animator greyAnim;
    public GameObject[] GameOverButtons;
    [HideInInspector]
    public GameObject tutorial;
    [HideInInspector]
    public GameObject inGameScoretext;

    bool postHighScore = false;
    int score = 0;
    /// <summary>
    /// Points already counted in score but not yet shown. DecreaseScoreBuffer drains it one point
    /// at a time.
    /// </summary>
    public int inGameScoreToAdd;
    /// <summary>
    /// Coins removed from totalCoinsToAdd per step of the game-over count-down. It is set in
    /// GameOverPrep.
    /// </summary>
    int decreaseAmt = 0;
    int rewardCoins;
    /// <summary>
    /// Gate shared by the DecreaseScoreBuffer coroutines. A coroutine sets it after its 0.8 s wait,
    /// and the next one to start consumes it to take one point off.
    /// </summary>
    bool onRountine = false;

    public int totalCoinsToAdd;
    bool onRountineFinalScore = false;

    public AudioClip countSound;
    bool onCountSound = false;

    /// <summary>
    /// Set elsewhere. If it is true when ScorePlus runs, the combo restarts at 10.
    /// </summary>
    public bool hitBranch = false;
    public ComboScript comboText;
    public BranchIndicatorScript branchIndicator;
    public InGameScoreScript inGameScore;

    [HideInInspector]
    public GameObject newScore;
    public int totalScores;

    float gOTime;

    public GameObject[] tutorialCat;
    public GameObject fallingLeaf;

    AudioSource audio;

    public GameObject rewardPanel;
    public int minCoinReward;
    public int maxCoinReward;

    public GameObject tutorialPanel;
    public GameObject tapFingerTutorial;
    public GameObject tapFingerRef;
    public Transform tapfingerSpawnPos;

    AdsManagerScript adsManager;    // 宣告 AdsManagerScript
    public SocialManagerScript socialManager;

    public BigCatManager bigCatManager;

    public RateManagerScript rateManager;

    /// <summary>
    /// The time-scale range. initialTimeScale lies between these two values, and play speeds up
    /// toward maxTimeScale.
    /// </summary>
    public float minTimeScale;
    public float maxTimeScale;
    private float initialTimeScale;

    /// <summary>
    /// The score range mapped onto the time-scale range. Scores outside it are clamped by
    /// InverseLerp.
    /// </summary>
    public int minScore;
    public int maxScore;

    bool paused;
    public GameObject pauseButton;
    /// <summary>
    /// Instance is assigned in Awake rather than Start so that other components' Start methods can
    /// already use it.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install plays the tutorial
        // animation. GameOverPrep stores 1 after the first round. Leaving TutorialAnimation is
        // done outside this class.
        if (PlayerPrefs.GetInt(Constants.showTutorialAtBegining) == 0)       //check if it is first time to play, if it is display tut
            CurrentGameState = GameState.TutorialAnimation;
        else
        {
            tutorialPanel.SetActive(false);
            CurrentGameState = GameState.Tutorial;
        }

        // Must run before Playing, because ChangeGameSpeed starts from initialTimeScale.
        SetInitialGameSpeed();

        TurnOffButtons();

        totalChrNum = initialCharNum();

        // The scene object named AdsManager is looked up by name. GameOverPrep later calls
        // adsManager, so this lookup has to succeed for the game-over path.
        if (GameObject.Find("AdsManager").GetComponent<AdsManagerScript>() != null)
        {
            adsManager = GameObject.Find("AdsManager").GetComponent<AdsManagerScript>();// 取得AdsManagerScript 初始化
        }
        else
        {
            Debug.Log("Cant find Ads Manager");
        }

        // Replaces any socialManager assigned in the Inspector with the component on the object
        // named Manager_Social.
        if (GameObject.Find("Manager_Social").GetComponent<SocialManagerScript>() != null)
        {
            socialManager = GameObject.Find("Manager_Social").GetComponent<SocialManagerScript>();
        }
        else
        {
            Debug.Log("Cant find Social Manager");
        }

        // Active during play and switched off in GameOverPrep.
        fallingLeaf.SetActive(true);
        audio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        switch (CurrentGameState)
        {
            case GameState.TutorialAnimation:
                tutorialPanel.SetActive(true);
                break;

            //display tutorial once, then apply player kick
            case GameState.Tutorial:
                // While the tutorial shows, swipe input is already live. The first completed swipe
                // clears displayTutorial.
                if (displayTutorial)
                {
                    ChooseToturialCat();
                    DisplayTutorial(true);
                    SwipeToGenerateBranch();
                }
                else
                {
                    // Runs on one frame only, because it leaves the Tutorial state: it hides the
                    // tutorial, kicks the player off and starts play.
                    DisplayTutorial(false);
                    player.GetComponent<PlayerScript>().Kick();
                    CurrentGameState = GameState.Playing;
                }
                break;

            case GameState.Playing:
                // While paused, speed changes, input and score display all stop, but
                // Time.timeScale keeps its last value.
                if (!paused)
                {
                    ChangeGameSpeed();
                    SwipeToGenerateBranch();
                    // A new coroutine starts every frame while points are buffered. The first
                    // decrement waits for one coroutine to finish its 0.8 s scaled wait. After
                    // that, about one point drops per frame. For example, a +20 landing shows the
                    // old score for 0.8 s, then counts up over about 20 frames.
                    if (inGameScoreToAdd > 0)
                    {
                        StartCoroutine(DecreaseScoreBuffer());
                    }
                    else
                        DisplayScore();
                }
                break;

            case GameState.GameOverCountScore:
                break;

            case GameState.GameOverPrep:
                GameOverPrep();
                break;

            case GameState.GameOver:
                // Runs every GameOver frame. ShowRatePanel checks its own saved flag, so the
                // rating board opens at most once.
                bigCatManager.DisplayBigCat();
                if (totalCoinsToAdd > 0)
                {
                    // Works like the score buffer, but with a 0.2 s wait and steps of decreaseAmt
                    // instead of single points.
                    StartCoroutine(DecreaseTotalScoreBuffer());
                }
                else
                {
                }

                rateManager.ShowRatePanel();
                break;

            default:
                break;
        }
    }

    void SwipeToGenerateBranch()
    {
        // Only the first touch is read. A time scale of 0, such as while the rate board is open,
        // blocks all input.
        if (Input.touchCount > 0 && Time.timeScale != 0)
        {
            Touch touch = Input.GetTouch(0);
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    // A new touch starts a new swipe, even when the last one's end was never seen
                    // (cancelled by the system, or lifted while paused).
                    growBranch = false;
                    // No branch can start when the ammo bar is empty. One unit is spent as soon as
                    // a branch starts, not when the swipe ends.
                    if (!branchAmmoBar.isEmpty())
                    {
                        // A CircleCast with zero distance and radius 0.5 works as an overlap test
                        // at the touch point. touchInputMask limits which layers it can hit.
                        RaycastHit2D hit = Physics2D.CircleCast(Camera.main.ScreenToWorldPoint(touch.position), 0.5f, Vector2.zero, 0, touchInputMask);
                        if (hit.collider != null)
                        {
                            if (hit.collider.tag == "TreeTrunk" || hit.collider.tag == "TreeBranch")
                            {
                                if (!growBranch)
                                {
                                    growBranch = true;
                                    startPos = hit.point;

                                    if (hit.collider.tag == "TreeTrunk")
                                    {
                                        swipedOnTrunk = true;
                                        // On the trunk, the branch's x is snapped to the trunk's
                                        // position and its y follows the touch.
                                        growPos = new Vector3(hit.transform.position.x, hit.point.y, 0);
                                        // Random.Range with int arguments excludes the maximum.
                                        // With four prefabs this picks index 0 to 2, and index 3
                                        // is used only for branches grown from branches.
                                        int rand = Random.Range(0, branchPrefabs.Length - 1);
                                        currentBranch = Instantiate(branchPrefabs[rand], growPos, Quaternion.identity) as GameObject;
                                        branchAmmoBar.RemoveBranch(1);
                                        // Starts at zero scale, so the branch stays invisible
                                        // until the first Moved event sizes it.
                                        currentBranch.transform.localScale = new Vector3(0, 0, 1);
                                        // Parented to the object that was hit, so the branch moves
                                        // with it.
                                        currentBranch.transform.SetParent(hit.transform);
                                    }
                                    else
                                    {
                                        swipedOnTrunk = false;
                                        // Caps the child branch's local length so that, multiplied
                                        // by the parent's y scale, it comes to 1.5. For example, a
                                        // parent with y scale 3 gives a cap of 0.5.
                                        parentBranchYScale = 1.5f / hit.transform.localScale.y;
                                        growPos = new Vector3(hit.point.x, hit.point.y, 0);
                                        currentBranch = Instantiate(branchPrefabs[3], growPos, Quaternion.identity) as GameObject;
                                        branchAmmoBar.RemoveBranch(1);
                                        currentBranch.transform.localScale = new Vector3(0, 0, 1);
                                        currentBranch.transform.SetParent(hit.transform);
                                    }
                                }
                            }
                        }
                    }
                    break;

                case TouchPhase.Moved:
                    // A swipe that begins off the tree can still start a branch once it slides
                    // onto the trunk or a branch. The start logic is the same as in Began.
                    if (!growBranch)
                    {
                        if (!branchAmmoBar.isEmpty())
                        {
                            RaycastHit2D hit = Physics2D.CircleCast(Camera.main.ScreenToWorldPoint(touch.position), 0.5f, Vector2.zero, 0, touchInputMask);
                            if (hit.collider != null)
                            {
                                if (hit.collider.tag == "TreeTrunk" || hit.collider.tag == "TreeBranch")
                                {
                                    if (!growBranch)
                                    {
                                        growBranch = true;
                                        startPos = hit.point;

                                        if (hit.collider.tag == "TreeTrunk")
                                        {
                                            swipedOnTrunk = true;
                                            growPos = new Vector3(hit.transform.position.x, hit.point.y, 0);
                                            int rand = Random.Range(0, branchPrefabs.Length - 1);
                                            currentBranch = Instantiate(branchPrefabs[rand], growPos, Quaternion.identity) as GameObject;
                                            branchAmmoBar.RemoveBranch(1);
                                            currentBranch.transform.localScale = new Vector3(0, 0, 1);
                                            currentBranch.transform.SetParent(hit.transform);
                                        }
                                        else
                                        {
                                            swipedOnTrunk = false;
                                            parentBranchYScale = 1.5f / hit.transform.localScale.y;
                                            growPos = new Vector3(hit.point.x, hit.point.y, 0);
                                            currentBranch = Instantiate(branchPrefabs[3], growPos, Quaternion.identity) as GameObject;
                                            branchAmmoBar.RemoveBranch(1);
                                            currentBranch.transform.localScale = new Vector3(0, 0, 1);
                                            currentBranch.transform.SetParent(hit.transform);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (growBranch)
                    {
                        Vector2 endPos = Camera.main.ScreenToWorldPoint(touch.position);

                        direction = (endPos - startPos).normalized;
                        // The world distance is scaled by 0.2 and then clamped. For example, a
                        // 10-unit drag gives 2 before clamping to the Constants limits.
                        swipeLength = (endPos - startPos).magnitude*0.2f;
                        swipeLength = Mathf.Clamp(swipeLength, Constants.MinBranchLength, Constants.MaxBranchLength);
        
                        if (swipedOnTrunk)
                        {
                            yGrowScale = swipeLength;
                        }
                        else
                        {
                            // Maps swipeLength from the range 0 to 1.5 onto the range 0 to
                            // parentBranchYScale. InverseLerp clamps its result, so any length of
                            // 1.5 or more reaches the cap.
                            yGrowScale = Mathf.Lerp(0f, parentBranchYScale, Mathf.InverseLerp(0, 1.5f, swipeLength));
                        }

                        xGrowScale = CalulateBranchWidth(yGrowScale);
                        currentBranch.transform.localScale = new Vector3(xGrowScale, yGrowScale, 1);

                        // LookRotation with Vector3.forward as forward and direction as up turns
                        // the branch's local y axis along the swipe.
                        currentBranch.transform.rotation = Quaternion.LookRotation(Vector3.forward, direction);

                        float w = currentBranch.transform.localScale.x;
                        float h = currentBranch.transform.localScale.y;

                        // Trunk branches give their child named Leaf the inverse of the branch
                        // scale, with the x and y axes swapped. A trunk prefab without a Leaf
                        // child would fail here.
                        if (swipedOnTrunk)
                            currentBranch.transform.Find("Leaf").transform.localScale = new Vector3(1 / h, 1 / w, 1);
                    }
                    break;

                case TouchPhase.Ended:
                    // Only a swipe that actually grew a branch ends the tutorial. Touches that hit
                    // nothing leave it showing.
                    if (growBranch)
                    {
                        if (displayTutorial)
                            displayTutorial = !displayTutorial;
                    }
                    growBranch = false;
                    // Only the reference is dropped. The branch stays in the scene, parented where
                    // it grew.
                    currentBranch = null;
                    break;
            }
        }
    }

    float CalulateBranchWidth(float l)
    {
        // The InverseLerp bounds are reversed, so longer branches are thinner. A branch at
        // MaxBranchLength gets MinBranchWidth, and one at MinBranchLength gets width 1.
        float width = Mathf.Lerp(Constants.MinBranchWidth, 1f, Mathf.InverseLerp(Constants.MaxBranchLength, Constants.MinBranchLength, l));
        return width;
    }

    void SetInitialGameSpeed()
    {
        int initialHighScore = PlayerPrefs.GetInt(Constants.highScore);
        // The saved high score sets the starting speed. For example, if minScore were 0 and
        // maxScore 1000, a high score of 500 would start halfway between minTimeScale and
        // maxTimeScale.
        initialTimeScale =  Mathf.Lerp(minTimeScale, maxTimeScale, Mathf.InverseLerp(minScore, maxScore, initialHighScore));
    }

    void ChangeGameSpeed()
    {
        // Speed rises from initialTimeScale toward maxTimeScale as this round's score climbs from
        // minScore to maxScore. The result is written to Time.timeScale every unpaused Playing
        // frame.
        float timeScale = Mathf.Lerp(initialTimeScale, maxTimeScale, Mathf.InverseLerp(minScore, maxScore, score));
        Time.timeScale = timeScale;
    }

    void DisplayTutorial(bool play)
    {
        if (play)
            tutorial.SetActive(true);
        else
            tutorial.SetActive(false);
    }

    void ChooseToturialCat()
    {
        // Shows only the tutorial cat named "Character_" plus the saved cat index. If no name
        // matches, all of them are hidden.
        int curChar = PlayerPrefs.GetInt(Constants.currentCat);

        foreach (GameObject character in tutorialCat)
        {
            if (character.name == "Character_" + curChar.ToString())
                character.SetActive(true);
            else
                character.SetActive(false);
        }
    }

    public void SetPauseState(bool state)
    {
        paused = state;
    }

    public void SetTotalScore(int n)
    {
        // Writes both the saved value and totalScores so the two agree.
        PlayerPrefs.SetInt("TotalScore", n);
        Debug.Log("Set PlayerPrefs TOTAL score to " + PlayerPrefs.GetInt("TotalScore"));
        totalScores = n; 
        Debug.Log("Set GameManager TOTAL score to " + totalScores);
    }

    public void AddTotalScore(int n)
    {
        // Add n to Total Score.
        int totalScoreTemp = GetTotalScores();
        
        Debug.Log("AddTotalScore(). Total score before add is " + GetTotalScores());
        totalScoreTemp = totalScoreTemp + n;
        SetTotalScore(totalScoreTemp);
        Debug.Log("AddTotalScore(). Total score after add is " + GetTotalScores());
        bigCatManager.UnlockChars();
        bigCatManager.SetBigCatsState();
    }

    public int GetTotalScores()
    {
        return totalScores;
    }

    public int GetDecreaseAmt()
    {
        return decreaseAmt;
    }

    public void SetDecreaseAmt(int value)
    {
        decreaseAmt = value;
    }

    public void GiveRandomRewardCoins()
    {
        bigCatManager.RefreshBigCat();
      
        // Random.Range with int arguments excludes the maximum, so maxCoinReward itself is never
        // awarded. The amount is kept for GetRewardCoins.
        rewardCoins = Random.Range(minCoinReward, maxCoinReward);
        AddTotalScore(rewardCoins);
        rewardPanel.SetActive(true);
        rewardPanel.GetComponent<RewardPanelScript>().RewardBegin(0);
 
        socialManager.UnlockAchievement(11);
        socialManager.SubmitAchievement(1, 12);
        socialManager.SubmitAchievement(1, 13);
    }

    public void GiveDoubleRewardCoins()
    {
        bigCatManager.RefreshBigCat();
        // Adds this round's score once more. SaveTotalScores already added it once in
        // GameOverPrep, so the total receives it twice.
        AddTotalScore(score);
        rewardPanel.SetActive(true);
        rewardPanel.GetComponent<RewardPanelScript>().RewardBegin(1);

        socialManager.UnlockAchievement(11);
        socialManager.SubmitAchievement(1, 12);
        socialManager.SubmitAchievement(1, 13);
    }

    public int GetRewardCoins()
    {
        return rewardCoins;
    }

    public void ScorePlus(Vector3 comboPos)
    {
        // Each landing made while hitBranch is false adds 10 to the combo. From the start, three
        // landings score 20, 30 and 40, adding 90 in all. A landing with hitBranch set scores 10.
        if (!hitBranch)
            combo += 10;
        else
            combo = 10;

        score += combo;
        inGameScoreToAdd += combo;
        // Makes the display wait a fresh 0.8 s before it starts counting up toward the new score.
        onRountine = false;
        comboText.SetCombo(comboPos, GetCombo().ToString());
        branchIndicator.SetIndicator(comboPos);
        hitBranch = false;
        inGameScore.pops();

        // Each scoring landing refills one unit of branch ammo unless the bar is already full.
        if (!branchAmmoBar.isFull())
        {
            branchAmmoBar.pops();
            branchAmmoBar.AddBranch(1);
        }
    }

    /// <summary>
    /// Adds to score and to the display buffer without touching the combo, the ammo or the popups.
    /// </summary>
    public void ScorePlus(int num)
    {
        score += num;
        inGameScoreToAdd += num;
    }

    IEnumerator DecreaseScoreBuffer()
    {
        if (onRountine)
        {
            onRountine = false;
            inGameScoreToAdd--;
        }

        // The shown score is the real score minus what is still buffered.
        inGameScoretext.GetComponent<Text>().text = (score - inGameScoreToAdd).ToString();
        yield return new WaitForSeconds(0.8f);
        onRountine = true;
    }

    IEnumerator DecreaseTotalScoreBuffer()
    {
        if (onRountineFinalScore)
        {
            onRountineFinalScore = false;
            PlayCountSound();
            // Clamped at 0, so the last step can be smaller than decreaseAmt.
            totalCoinsToAdd -= decreaseAmt;

            if (totalCoinsToAdd < 0)
                totalCoinsToAdd = 0;
        }

        yield return new WaitForSeconds(0.2f);
        onRountineFinalScore = true;
    }

    public int GetTotalScoresToAdd()
    {
        return totalCoinsToAdd;
    }

    public void SetTotalScoresToAdd(int n)
    {
        totalCoinsToAdd = n;
    }

    void SaveHighScore()
    {
        // Compares against the stored high score before overwriting it. The stored value also sets
        // the next round's starting speed.
        if (score > PlayerPrefs.GetInt(Constants.highScore))
        {
            Debug.Log("New high score! Post to high score leaderboard!");
            socialManager.PostLeaderBoardScore(score, 0);
            Debug.Log("New high score is " + score);
            Debug.Log("Old high score is " + PlayerPrefs.GetInt(Constants.highScore));
            PlayerPrefs.SetInt(Constants.highScore, score);
            newScore.SetActive(true);
        }
    }


	void SaveTotalScores()
	{
        // Rereads the stored total, adds this round's score, saves it and posts it to leaderboard
        // 1.
        totalScores = PlayerPrefs.GetInt(Constants.totalScore);
		totalScores += score;
        PlayerPrefs.SetInt(Constants.totalScore, totalScores);
        socialManager.PostLeaderBoardScore(totalScores, 1);
        Debug.Log("Save Total score " + totalScores);
	}

	public void MakeupTotalScorePost()
	{
		if (postHighScore)
        {
			//post high score after player closed ad to comply with Admob's Terms and Conditions
            socialManager.PostLeaderBoardScore(totalScores, 1);
            postHighScore = false;
        }
	}

	void DisplayScore()
    {
        inGameScoretext.GetComponent<Text>().text = score.ToString();
    }

    public int GetCombo()
    {
        return combo;
    }

    public void SetCombo(int n)
    {
        combo = n;
    }

    public int GetScore()
    {
        return score;
    }

    public int NinjaScore()
    {
        return PlayerPrefs.GetInt("NinjaScore");
    }

    public bool isPlaySoundEffect()
    {
        // A missing key reads as 0, so sound effects stay off until the setting is saved as
        // non-zero.
        if (PlayerPrefs.GetInt(Constants.soundEffectState) == 0)
            return false;
        else
            return true;
    }

    void PlayCountSound()
    {
        if (isPlaySoundEffect())
        {
            // The volume and pitch set here stay on the AudioSource after this call.
            audio.PlayOneShot(countSound, 0.5f);
            audio.volume = 0.5f;
            audio.pitch = 2f;
        }
    }

    public float getCameraTop()
    {
        // For an orthographic camera, half the view height is orthographicSize and half the width
        // is orthographicSize times aspect. For example, size 5 with aspect 0.5 gives a width of
        // 5.
        float top = Camera.main.transform.position.y + Camera.main.orthographicSize;
        return top;
    }

    public float getCameraBot()
    {
        float bot = Camera.main.transform.position.y - Camera.main.orthographicSize;
        return bot;
    }
    public float getCameraLeft()
    {
        float left = Camera.main.transform.position.x - Camera.main.orthographicSize * Camera.main.aspect;
        return left;
    }
    public float getCameraRight()
    {
        float right = Camera.main.transform.position.x + Camera.main.orthographicSize * Camera.main.aspect;
        return right;
    }

    public float getCameraHeight()
    {
        float height = Camera.main.orthographicSize * 2;
        return height;
    }

    public float getCameraWidth()
    {
        float width = Camera.main.orthographicSize * 2 * Camera.main.aspect;
        return width;
    }

    public void SaveGameOverTime()
    {
        gOTime = Time.time; 
    }

    void GameOverPrep()
    {
        // Runs every frame in GameOverPrep. Storing 1 means the opening tutorial is skipped from
        // now on.
        if (PlayerPrefs.GetInt(Constants.showTutorialAtBegining) == 0)
            PlayerPrefs.SetInt(Constants.showTutorialAtBegining, 1);

        // Nothing below runs until gOWaitCD has passed since gOTime. If SaveGameOverTime was never
        // called, gOTime is 0 and the check passes at once.
        if (Time.time >= gOTime + gOWaitCD)
        {
            adsManager.reduceRewardAdsWaitPeriod();// 執行reduceRewardAdsWaitPeriod(), 減少coin的廣告等待時間

            // The tap-finger hint is spawned while its saved flag is still 0.
            if (PlayerPrefs.GetInt(Constants.showTapBigCatTutorial) == 0)
                tapFingerRef = Instantiate(tapFingerTutorial, tapfingerSpawnPos.position, Quaternion.identity) as GameObject;

            SaveHighScore();
            SaveTotalScores();
            
            totalCoinsToAdd = score;
            // The step size grows with the coins: 0 coins gives 0, 1000 gives 25, and 2000 or more
            // gives 50. The int cast truncates, so any total below 40 gives 0, which is raised to
            // 1 below.
            decreaseAmt = (int)Mathf.Lerp(0, 50, Mathf.InverseLerp(0, 2000, totalCoinsToAdd));

            if (totalCoinsToAdd != 0 && decreaseAmt == 0)
                decreaseAmt = 1;

            if (score >= 10)
            {
                socialManager.UnlockAchievement(1);
            }

            if (score >= 500)
            {
                socialManager.UnlockAchievement(2);
            }

            if (score >= 999)
            {
                socialManager.UnlockAchievement(3);
            }

            if (PlayerPrefs.GetInt(Constants.charState_1) == 1)
            {
                socialManager.UnlockAchievement(5);
            }
            socialManager.SubmitAchievement(score, 4);

            bigCatManager.UnlockChars();

            bigCatManager.SetBigCatsState();

            greyAnim.SetBool("GreyOut", true);
            fallingLeaf.SetActive(false);
            inGameScoretext.SetActive(false);
            pauseButton.SetActive(false);
            GetComponent<ButtonScript>().CheckWatchFreeCoinsAdsVisibility();
            GetComponent<ButtonScript>().CheckWatchDoubleCoinsAdsVisibility();
            TurnOnButtons();
            // Leaving GameOverPrep makes all of this run exactly once per round.
            CurrentGameState = GameState.GameOver;
        }
    }

    void TurnOnButtons()
    {
        // The object named HighScoreBoard is skipped both here and in TurnOffButtons, so its
        // visibility is left alone.
        foreach (GameObject button in GameOverButtons)
        {
            if(button.name != "HighScoreBoard")
                button.SetActive(true);
        }
    }
    void TurnOffButtons()
    {
        foreach (GameObject button in GameOverButtons)
        {
            if (button.name != "HighScoreBoard")
                button.SetActive(false);
        }
    }

    public bool isGameover()
    {
        bool isOver = false;
        // True only during GameOverPrep, not during GameOver.
        if (CurrentGameState == GameState.GameOverPrep)
            isOver = true;

        return isOver;
    }

    int initialCharNum()
    {
        int count = 0;
        // Cached once in Start and returned by GetTotalCharNum.
        count = player.GetComponent<PlayerScript>().GetCharLength();
        return count;
    }

    public int GetTotalCharNum()
    {
        return totalChrNum;
    }

    //*FUNCTIONS USED FOR DEBUG ONLY, NOT IN ACTUAL USE*
    //Reset to show rate board in menu
    public void ResetShowRatePanel()
    {
        PlayerPrefs.SetInt("showRate", 0);
        Debug.Log("Reset show rate to hasn't show rate yet" + PlayerPrefs.GetInt("showRate"));
    }
    //Reset high score
    public void ResetHighScroe()
    {
        PlayerPrefs.SetInt("Highest Score", 0);
        Debug.Log("Reset the high score to " + PlayerPrefs.GetInt("Highest Score"));
    }
    //Unlock Ninja Cat
    public void SetUnlockState(int n)
    {
        PlayerPrefs.SetInt("Unlock NinjaCat", n);
        Debug.Log("Set Ninja cat state to " + PlayerPrefs.GetInt("Unlock NinjaCat"));
    }

    public void SetScore(int n)
    {
        score = n;
        Debug.Log("Set score to " + score);
    }
    //Reser total scores
    public void ResetTotalScore()
    {
        PlayerPrefs.SetInt("TotalScore", 0);
        Debug.Log("Set PlayerPrefs TOTAL score to " + PlayerPrefs.GetInt("TotalScore"));
        totalScores = 0;
        Debug.Log("Set GameManager TOTAL score to " + totalScores);
    }
    //locked all characters
    public void LockedAllChars()
    {
        // Sets all four character unlock flags to locked.
        PlayerPrefs.SetInt(Constants.charState_1, 0);
        PlayerPrefs.SetInt(Constants.charState_2, 0);
        PlayerPrefs.SetInt(Constants.charState_3, 0);
        PlayerPrefs.SetInt(Constants.charState_4, 0);
    }
    //Reset menu tutorial
    public void ResetTutorial()
    {
        PlayerPrefs.SetInt(Constants.showTutorialAtBegining, 0);
    }
}
