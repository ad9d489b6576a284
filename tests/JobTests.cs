/*
 * Drives the game scene frame by frame through Round's helpers, which build a launch, feed touches
 * and swipes, and step frames of 1/60 s. It checks the game's state, PlayerPrefs, the Social and
 * Advertisement records, and objects found by name. Each test starts from the scene that Round's
 * constructor builds, with PlayerPrefs cleared and a fixed random seed. Many tests begin with Kick
 * to get the cat flying. Most checks follow at least one frame, because changes show up only after
 * the scene has stepped.
 */
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test for each job of the game, through the example's scene.</summary>
public class JobTests : Round
{
    /// <summary>
    /// With PlayerPrefs cleared, the tutorial pages open two frames in. NextButton(0) from page 1
    /// lands on page 3, and NextButton(1) from page 3 lands back on page 1, so the three pages wrap
    /// around in both directions.
    /// </summary>
    [Fact]
    public void FirstLaunchOpensTutorialPagesAndSkipStartsTutorial()
    {
        Frames(2);
        Assert.Equal(GameState.TutorialAnimation, gm.CurrentGameState);
        var pages = Get<TutorialScript>("TutorialPanel");
        Assert.Equal("1 / 3", Text("PageText"));
        pages.NextButton(0);
        Frames(1);
        Assert.Equal("3 / 3", Text("PageText"));
        Assert.NotNull(GameObject.Find("Page_3"));
        pages.NextButton(1);
        Frames(1);
        Assert.Equal("1 / 3", Text("PageText"));

        pages.SkipButton();
        Frames(1);
        Assert.Equal(GameState.Tutorial, gm.CurrentGameState);
        Assert.Null(GameObject.Find("TutorialPanel"));

        // Launch keeps PlayerPrefs, so a second launch with no pages shows that skipping stored
        // the pages as seen.
        Launch();
        Assert.Equal(GameState.Tutorial, gm.CurrentGameState);
        Assert.Null(GameObject.Find("TutorialPanel"));
    }

    [Fact]
    public void TutorialSwipeOnTrunkGrowsBranchThenKicksCat()
    {
        // With showTutorialAtBegining at 1, the launch goes straight to the swipe hint. A
        // currentCat of 2 turns on only the third of the five tutorial cats.
        Launch((Constants.showTutorialAtBegining, 1), (Constants.currentCat, 2));
        Frames(1);
        Assert.NotNull(GameObject.Find("SwipeTutorial"));
        Assert.Equal(new[] { false, false, true, false, false }, gm.tutorialCat.Select(c => c.activeSelf));

        // Trunk() is read again at every touch, so each point follows the trunk on screen as the
        // camera moves. The branch grows on the move while the state stays Tutorial; only the lift
        // ends the tutorial and kicks the cat to the right.
        Touch(TouchPhase.Began, Trunk());
        Touch(TouchPhase.Moved, Trunk() + new Vector2(60, 60));
        Assert.Single(FirstTrunk.GetComponentsInChildren<TreeBranchScript>());
        Assert.Equal(GameState.Tutorial, gm.CurrentGameState);
        Touch(TouchPhase.Ended, Trunk() + new Vector2(60, 60));
        Frames(1);

        Assert.Null(GameObject.Find("SwipeTutorial"));
        Assert.Equal(GameState.Playing, gm.CurrentGameState);
        Assert.Equal(CharacterState.Flying, Player.CharState);
        Assert.True(Cat.GetComponent<Rigidbody2D>().velocity.x > 5);

        // A touch that the system cancels ends its swipe: the next touch grows a branch of its own.
        Touch(TouchPhase.Began, Trunk());
        Touch(TouchPhase.Canceled, Trunk());
        Swipe(Trunk(-60), Trunk(-60) + new Vector2(60, 0));
        // The count of three includes the branch from the tutorial swipe.
        Assert.Equal(3, FirstTrunk.GetComponentsInChildren<TreeBranchScript>().Length);
    }

    [Fact]
    public void SwipeGrowsBranchTurnedToSwipeAndOneOnABranchUsesTheFourthPrefab()
    {
        // Kick's tutorial swipe, 60 pixels right and 60 up, grows the first branch. The rotations
        // here fit the swipe's angle less 90 degrees: 45 gives 315, and the leftward swipe below,
        // at 180, gives 90.
        Kick();
        var first = FirstTrunk.GetComponentsInChildren<TreeBranchScript>().Single().transform;
        Assert.Equal(0.5f, first.localScale.y, 3);
        Assert.Equal(1f, first.localScale.x, 3);
        Assert.Equal(315f, first.rotation.eulerAngles.z, 1);
        // Each grown branch takes one ammo icon, counting down: the tutorial branch removes
        // AmmoIcon_3, and the next two remove AmmoIcon_2 and AmmoIcon_1.
        Assert.Null(GameObject.Find("AmmoIcon_3"));

        // A swipe of 5 units to the left: length 1, width 0.75, turned a quarter to the left, the leaf unscaled.
        Swipe(Trunk(56), Trunk(56) - new Vector2(360, 0));
        var second = FirstTrunk.GetComponentsInChildren<TreeBranchScript>().Select(b => b.transform).Single(b => b != first);
        // The camera follows the cat during the swipe, so the lengths are near.
        Assert.Equal(0.75f, second.localScale.x, 0.02f);
        Assert.Equal(1f, second.localScale.y, 0.02f);
        Assert.Equal(90f, second.rotation.eulerAngles.z, 1);
        Assert.Equal(1f, second.Find("Leaf").lossyScale.x, 3);
        Assert.Equal(1f, second.Find("Leaf").lossyScale.y, 3);
        Assert.Null(GameObject.Find("AmmoIcon_2"));

        // On that branch, left of the trunk, the fourth prefab grows at a scale made up for its parent's.
        Swipe(Trunk(56) - new Vector2(29, 0), Trunk(272) - new Vector2(29, 0));
        var third = second.GetComponentsInChildren<TreeBranchScript>().Select(b => b.transform).Single(b => b != second);
        Assert.Equal("GrowBranch_3(Clone)", third.name);
        Assert.Equal(0.6f, third.localScale.y, 0.02f);
        Assert.Null(GameObject.Find("AmmoIcon_1"));
    }

    [Fact]
    public void PassingTrunksScoresRisingCombosAndRefillsAmmo()
    {
        // NoClouds leaves trunk passes as the only source of points. Each pass without a hit adds
        // 10 more than the one before: +10, +20 and +30 take the score to 10, 30 and 60.
        Kick();
        NoClouds();
        UntilScoreChanges();
        // The sound switch's branch was hit at launch, so the first pass scores 10.
        Assert.Equal(10, gm.GetScore());
        // Scoring pops the on-screen score to 1.5 times its size. The first pass also brings back
        // the ammo icon that the tutorial branch used.
        Assert.Equal(1.5f, Get<InGameScoreScript>("InGameScore").transform.localScale.x);
        Assert.NotNull(GameObject.Find("AmmoIcon_3"));
        Assert.NotNull(GameObject.Find("BranchIndicator"));
        Assert.Equal("+10", Text("ComboText"));
        UntilScoreChanges();
        Assert.Equal(30, gm.GetScore());
        Assert.Equal("+20", Text("ComboText"));
        // The shown score lags the stored one. Just after the stored score reaches 30, the text
        // reads less; once the bar is emptied and 30 frames run, it has climbed past that reading.
        int shown = int.Parse(Text("InGameScore"));
        Assert.True(shown < 30);
        UntilScoreChanges();
        Assert.Equal(60, gm.GetScore());
        // That pass found the bar full and refilled nothing: three branches empty it.
        gm.branchAmmoBar.RemoveBranch(3);
        Assert.True(gm.branchAmmoBar.isEmpty());
        Frames(30);
        Assert.True(int.Parse(Text("InGameScore")) > shown);
    }

    [Fact]
    public void BranchHitResetsComboBouncesAndTheBranchFallsAndFades()
    {
        // BranchBelow puts a branch just under the falling cat. Within 10 frames the hit plays the
        // bounce sound, sets the cat's hit flag, sheds leaves and frees the branch to fall, and
        // the cat moves upward.
        Kick();
        NoClouds();
        UntilScoreChanges();
        var branch = BranchBelow();
        string sounds = Output(() => Until(() => branch.GetComponent<FadeAway>().enabled, 10));
        int score = gm.GetScore();
        Assert.Contains("[sound] bounce", sounds);
        Assert.True(GameObject.Find("Character_0").GetComponent<Animator>().GetBool("CatHitBranch"));
        Assert.NotNull(GameObject.Find("LeafParticle(Clone)"));
        Assert.False(branch.GetComponent<Rigidbody2D>().isKinematic);
        Assert.True(Cat.GetComponent<Rigidbody2D>().velocity.y > 0);
        float y = branch.transform.position.y;
        // The next pass adds only 10 to the score at the hit, so the hit reset the combo to its
        // first step.
        UntilScoreChanges();
        Assert.Equal(score + 10, gm.GetScore());
        Assert.True(branch.transform.position.y < y);
        // Within 60 frames the fallen branch has faded and been destroyed; the reference kept from
        // before is checked with == null.
        Frames(60);
        Assert.True(branch == null);
    }

    [Fact]
    public void FallingOffEndsTheRoundAndStoresAndPostsScores()
    {
        // The constructor cleared PlayerPrefs and the Social records. After one round, the stored
        // best, the coin total and both boards therefore all equal this round's score.
        Kick();
        UntilGameOver();
        Frames(1);
        int score = gm.GetScore();
        Assert.True(score >= 10);
        Assert.Equal(score, PlayerPrefs.GetInt("Highest Score"));
        Assert.Equal(score, PlayerPrefs.GetInt("TotalScore"));
        Assert.Equal(score, Social.scores["board_high_score"]);
        Assert.Equal(score, Social.scores["board_total_coins"]);
        Assert.Equal(100, Social.progress["achievement_1"]);
        // At first the text shows the score while the coins are still counting. After 90 frames
        // the coin count has reached the score and the cat is gone.
        Assert.StartsWith("SCORE: " + score + "\nCOINS:", Text("GameOverScore"));
        Assert.NotNull(GameObject.Find("BigCatPanel"));
        Assert.Null(GameObject.Find("AmmoBar"));
        Assert.Null(GameObject.Find("InGameScore"));
        Assert.Null(GameObject.Find("PauseButton"));
        Frames(90);
        Assert.Null(Cat);
        Assert.Contains("COINS:" + score, Text("GameOverScore"));
    }

    [Fact]
    public void ShurikenAndFlyingCatTakeCloudsOnceAndCloudsRecycle()
    {
        // Cat 1 throws shurikens. Clouds 3 and 4 are removed, cloud 1 is set a unit inside the
        // right edge, and cloud 2 is set 50 units past it, out of the first checks.
        Kick((Constants.currentCat, 1));
        var cloud = GameObject.Find("Cloud_1");
        var other = GameObject.Find("Cloud_2");
        NoClouds(3);
        cloud.transform.position = new Vector3(gm.getCameraRight() - 1, 3);
        other.transform.position = new Vector3(gm.getCameraRight() + 50, 3);
        var shuriken = Player.characters[1].GetComponent<CharacterScript>().particles[0];
        int score = gm.GetScore();
        Object.Instantiate(shuriken, cloud.transform.position, Quaternion.identity);
        Frames(1);
        // A cloud pays 1 to 4 points. The same number shows as "+points" and becomes the shuriken
        // achievement's first progress, and the cloud turns fully transparent; a second shuriken
        // on it adds nothing.
        int points = gm.GetScore() - score;
        Assert.InRange(points, 1, 4);
        Assert.Equal("+" + points, Text("CloudText"));
        Assert.Equal(points, Social.progress["achievement_shuriken"]);
        Assert.Equal(0, cloud.GetComponent<SpriteRenderer>().color.a);
        Object.Instantiate(shuriken, cloud.transform.position, Quaternion.identity);
        Frames(1);
        Assert.Equal(score + points, gm.GetScore());

        // Cloud 2 is set 2 units ahead of the cat for one frame and then onto it, and the flying
        // cat takes it for more points.
        other.transform.position = Cat.transform.position + new Vector3(2, 0);
        Frames(1);
        other.transform.position = Cat.transform.position;
        Frames(1);
        Assert.True(gm.GetScore() > score + points);

        // A cloud 5 units behind the camera's left edge is moved past the right edge with its
        // collider enabled, so it can be taken again.
        cloud.transform.position = new Vector3(gm.getCameraLeft() - 5, 2);
        Frames(1);
        Assert.True(cloud.transform.position.x > gm.getCameraRight());
        Assert.True(cloud.GetComponent<Collider2D>().enabled);
        UntilGameOver();
        Frames(1);
        Assert.Null(GameObject.Find("Cloud_1"));
    }

    [Fact]
    public void RocketCatScoresAboveTheScreenWithGrowingBonus()
    {
        // The first rocket bonus pays 1 and the second pays 2, 61 frames later, so the rocket
        // achievement reads 1 and then 1 + 2 = 3.
        Kick((Constants.currentCat, 2));
        NoClouds();
        Until(() => GameObject.Find("RocketBonus_1(Clone)") != null);
        Assert.Equal(1, Social.progress["achievement_rocket"]);
        int score = gm.GetScore();
        Frames(61);
        Assert.NotNull(GameObject.Find("RocketBonus_2(Clone)"));
        Assert.Equal(3, Social.progress["achievement_rocket"]);
        // The payout of 2 adds to the score beside any trunk passed, which scores tens.
        Assert.Equal(2, (gm.GetScore() - score) % 10);
        Frames(61);
        Assert.NotNull(GameObject.Find("RocketBonus_3(Clone)"));
    }

    [Fact]
    public void PirateCoinsScoreOnSpawnAndFlyToTheScore()
    {
        // After a branch is placed under the falling pirate cat, a coin object appears within 4
        // frames. The score's gain mod 10 drops any trunk pass and leaves the coins, 2 to 4, which
        // also become the pirate achievement's progress.
        Kick((Constants.currentCat, 3));
        NoClouds();
        UntilScoreChanges();
        BranchBelow();
        int score = gm.GetScore();
        Frames(4);
        var coin = GameObject.Find("PirateCoin(Clone)");
        Assert.NotNull(coin);
        int coins = (gm.GetScore() - score) % 10;
        Assert.InRange(coins, 2, 4);
        Assert.Equal(coins, Social.progress["achievement_pirate"]);
        var target = GameObject.Find("ScoreTarget").transform;
        // The coin closes in on ScoreTarget and ends within 2 units of it. Over 60 more frames its
        // distance changes by less than 0.05.
        float Distance() => (coin.transform.position - target.position).magnitude;
        float start = Distance();
        UntilGameOver();
        Frames(60);
        float end = Distance();
        Assert.True(end < start && end < 2);
        Frames(60);
        Assert.Equal(end, Distance(), 0.05f);
    }

    [Fact]
    public void WorldSpawnsTreesAndPebblesAheadAndCameraFollowsRightOnly()
    {
        // Boundary starts half a unit left of the camera's left edge. The loop runs until game
        // over, for at most 1200 frames. Each frame it checks that the camera never moves left and
        // records which tree kinds and pebble motion it has seen.
        Kick();
        Assert.Equal(gm.getCameraLeft() - 0.5f, GameObject.Find("Boundary").transform.position.x, 1);
        float cameraX = Camera.main.transform.position.x;
        bool treeA = false, treeB = false, pebbles = false;
        for (int i = 0; gm.CurrentGameState != GameState.GameOver && i < 1200; i++)
        {
            Frames(1);
            Assert.True(Camera.main.transform.position.x >= cameraX);
            cameraX = Camera.main.transform.position.x;
            treeA |= GameObject.Find("TreeA(Clone)") != null;
            treeB |= GameObject.Find("TreeB(Clone)") != null;
            var pebble = GameObject.Find("Pebble_1(Clone)") ?? GameObject.Find("Pebble_2(Clone)");
            // Pebbles are checked only while the cat moves right. A pebble then moves left at 0.3
            // of the cat's speed: a cat at 10 gives a pebble at -3, within 0.01.
            if (pebble != null && Cat.GetComponent<Rigidbody2D>().velocity.x > 0)
                pebbles |= System.Math.Abs(pebble.GetComponent<Rigidbody2D>().velocity.x + 0.3f * Cat.GetComponent<Rigidbody2D>().velocity.x) < 0.01f;
        }
        Assert.Equal(GameState.GameOver, gm.CurrentGameState);
        Assert.True(treeA && treeB && pebbles);
        Assert.Null(GameObject.Find("Tree_1st"));
    }

    [Fact]
    public void PauseFreezesSpeedSwipesAndScoreDisplay()
    {
        // A stored best of 500 with a score near zero gives a time scale of 1.25; setting the
        // score to 1000 raises it to 1.5 one frame later.
        Kick(("Highest Score", 500));
        NoClouds();
        Assert.Equal(1.25f, Time.timeScale, 0.01f);
        gm.SetScore(1000);
        Frames(1);
        Assert.Equal(1.5f, Time.timeScale, 3);
        // While paused, a new score and a swipe with its three frames change neither the speed,
        // the branches nor the shown score. After resuming, one frame applies the score of 0 and
        // brings back 1.25.
        gm.SetPauseState(true);
        gm.SetScore(0);
        Swipe(Trunk(), Trunk(100));
        Assert.Equal(1.5f, Time.timeScale, 3);
        Assert.Single(FirstTrunk.GetComponentsInChildren<TreeBranchScript>());
        Assert.Equal("1000", Text("InGameScore"));
        gm.SetPauseState(false);
        Frames(1);
        Assert.Equal(1.25f, Time.timeScale, 0.01f);
        Assert.Equal("0", Text("InGameScore"));
    }

    [Fact]
    public void IndicatorShowsAboveTheScreenAtTheCatsXSmallerWhenFarther()
    {
        // Once the indicator appears, it sits at the cat's x on the camera's top edge, and 30
        // frames later it is smaller. By the time it goes away, the cat is back within a unit of
        // the top.
        Kick();
        Until(() => GameObject.Find("Indicator_0") != null);
        Frames(1);
        var indicator = GameObject.Find("Indicator_0").transform;
        Assert.Equal(Cat.transform.position.x, indicator.position.x, 3);
        Assert.Equal(gm.getCameraTop(), indicator.position.y, 3);
        float near = indicator.localScale.x;
        Frames(30);
        Assert.True(indicator.localScale.x < near);
        Until(() => GameObject.Find("Indicator_0") == null);
        Assert.True(Cat.transform.position.y < gm.getCameraTop() + 1);
    }

    [Fact]
    public void BigCatsShowTheCurrentOneAndEachState()
    {
        // The 150 set before game over goes into the coin total and reaches cat 1's price of 100.
        // Cat 1 therefore reads READY TO UNLOCK!, while the next cat stays LOCKED. Viewing cats
        // with CharacterChange leaves currentCat at 0.
        Kick();
        UntilGameOverPrep();
        gm.SetScore(150);
        UntilGameOver();
        Frames(1);
        Assert.NotNull(GameObject.Find("Image_Big Cat_0"));
        Assert.Null(GameObject.Find("LockedText"));
        // The big cat's words change within 250 frames.
        string said = Text("Words");
        Frames(250);
        Assert.NotEqual(said, Text("Words"));

        var manager = Get<BigCatManager>("BigCatManager");
        manager.CharacterChange();
        Frames(1);
        Assert.Null(GameObject.Find("Image_Big Cat_0"));
        Assert.Equal("READY TO UNLOCK!", Text("LockedText"));
        Assert.Equal("100", Text("Price"));
        manager.CharacterChange();
        Frames(1);
        Assert.Equal("LOCKED", Text("LockedText"));
        Assert.Equal(0, PlayerPrefs.GetInt(Constants.currentCat));
        // Two more changes reach a slot that shows Coming Soon!
        manager.CharacterChange();
        manager.CharacterChange();
        Frames(1);
        Assert.Equal("Coming Soon!", Text("LockedText"));
    }

    [Fact]
    public void TotalCoinsMakeACatReadyToUnlockAndFewerLockItAgain()
    {
        // A total of 99 keeps cat 1 at state 0. Reaching 100 moves it to 2, ready to unlock, and
        // leaves cat 2 alone; going back to 99 returns it to 0.
        Launch();
        gm.AddTotalScore(99);
        Assert.Equal(0, PlayerPrefs.GetInt(Constants.charState_1));
        gm.AddTotalScore(1);
        Assert.Equal(2, PlayerPrefs.GetInt(Constants.charState_1));
        Assert.Equal(0, PlayerPrefs.GetInt(Constants.charState_2));
        gm.AddTotalScore(-1);
        Assert.Equal(0, PlayerPrefs.GetInt(Constants.charState_1));
    }

    [Fact]
    public void UnlockingTakesThePriceMakesTheCatCurrentAndRevealsIt()
    {
        // The coins start at 200 plus this round's score. Unlocking cat 1 takes 100 of them, sets
        // its state to 1 (beside 0 for locked and 2 for ready) and makes it the current cat.
        Kick((Constants.totalScore, 200));
        UntilGameOver();
        int coins = PlayerPrefs.GetInt(Constants.totalScore);
        var manager = Get<BigCatManager>("BigCatManager");
        manager.CharacterChange();
        manager.OpenConfirmPanel();
        Assert.NotNull(GameObject.Find("UnlockConfirmPanel"));
        manager.UnlockCharButtonAction();
        Assert.Null(GameObject.Find("UnlockConfirmPanel"));
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.charState_1));
        Assert.Equal(coins - 100, PlayerPrefs.GetInt(Constants.totalScore));
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.currentCat));
        Assert.Equal(100, Social.progress["achievement_cat_1"]);
        Assert.NotNull(GameObject.Find("OrangeCat"));
        Get<UnlockPanelOrangeCatScript>("OrangeCat").TimeToShowNewCat();
        Assert.Equal("Ninja Cat", Text("CatName"));
        Get<UnlockPanelScript>("UnlockPanel").BackToGameOver();
        Assert.Null(GameObject.Find("UnlockPanel"));

        // A new launch puts cat 1's character under PLAYERS in place of cat 0's.
        Launch();
        Assert.NotNull(Cat.transform.Find("Character_1"));
        Assert.Null(Cat.transform.Find("Character_0"));
    }

    [Fact]
    public void RewardAdsGiveCoinsOnlyWhenFinished()
    {
        // The ad stub calls back at once with nextResult, so each show is settled before the next
        // line. Skipped and Failed results add no coins and open no reward panel.
        Kick();
        UntilGameOver();
        Assert.NotNull(GameObject.Find("FreeCoinsAdsButton"));
        Assert.NotNull(GameObject.Find("DoubleCoinsAdsButton"));
        var ads = Get<AdsManagerScript>("AdsManager");
        int coins = PlayerPrefs.GetInt(Constants.totalScore), score = gm.GetScore();

        foreach (var result in new[] { UnityEngine.Advertisements.ShowResult.Skipped, UnityEngine.Advertisements.ShowResult.Failed })
        {
            UnityEngine.Advertisements.Advertisement.nextResult = result;
            ads.ShowFreeCoinsAds();
            ads.ShowDoubleCoinsAds();
        }
        Assert.Equal(coins, PlayerPrefs.GetInt(Constants.totalScore));
        Assert.Null(GameObject.Find("RewardPanel"));

        UnityEngine.Advertisements.Advertisement.nextResult = UnityEngine.Advertisements.ShowResult.Finished;
        ads.ShowFreeCoinsAds();
        // A finished free-coins ad adds its 20 to 59 coins to the stored total at once. The
        // game-over text counts them in over frames: some are still waiting when the panel closes,
        // and 120 frames later the text shows the full total.
        int reward = gm.GetRewardCoins();
        Assert.InRange(reward, 20, 59);
        Assert.Equal(coins + reward, PlayerPrefs.GetInt(Constants.totalScore));
        Frames(1);
        Assert.Equal(reward.ToString(), Text("RewardCoinText"));
        Until(() => GameObject.Find("RewardPanel") == null, 130);
        Assert.InRange(gm.GetTotalScoresToAdd(), 1, reward);
        Frames(120);
        Assert.Contains("COINS:" + (coins + reward), Text("GameOverScore"));

        // A finished double-coins ad adds this round's score to the total once more.
        ads.ShowDoubleCoinsAds();
        Assert.Equal(coins + reward + score, PlayerPrefs.GetInt(Constants.totalScore));
    }

    [Fact]
    public void InterstitialCounterCountsDownAndAnAdShowsWhenReady()
    {
        // From cleared PlayerPrefs, two Count calls take AdsCounter down by one each, to -2.
        // ShowAds then brings up an interstitial, seen in the stub's printed line.
        Launch();
        var ads = Get<AdsManagerScript>("AdsManager");
        ads.Count();
        ads.Count();
        Assert.Equal(-2, PlayerPrefs.GetInt("AdsCounter"));
        Assert.Contains("[ad] interstitial shown", Output(ads.ShowAds));
    }

    [Fact]
    public void RateBoardOpensOnceAtAGameOverOf500()
    {
        // Kick sets showRate to 1 first, so the 0 given here is applied after it and wins. A game
        // over at 500 then opens the rate board, stops time and stores showRate as 1. With
        // showRate already 1, a game over at 600 opens no board.
        Kick(("showRate", 0));
        UntilGameOverPrep();
        gm.SetScore(500);
        UntilGameOver();
        Frames(1);
        Assert.NotNull(GameObject.Find("RateBoard"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("showRate"));

        Kick(("showRate", 1));
        UntilGameOverPrep();
        gm.SetScore(600);
        UntilGameOver();
        Frames(1);
        Assert.Null(GameObject.Find("RateBoard"));
    }

    [Fact]
    public void SoundCatLandingTurnsSoundOnAndSoundsPlayOnlyWhenOn()
    {
        // No frame has run yet, and sound is off. After the first frame, sound is on, the sound
        // cat spins and its branch fades.
        Assert.False(gm.isPlaySoundEffect());
        Frames(1);
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.soundEffectState));
        Assert.True(Get<SpinScript>("SoundCat").enabled);
        Assert.True(Get<FadeAway>("SoundBranch").enabled);

        Kick();
        NoClouds();
        // The setting is read at each sound, so changing it in mid-round silences or restores
        // sounds at once.
        PlayerPrefs.SetInt(Constants.soundEffectState, 0);
        Assert.DoesNotContain("[sound]", Output(UntilScoreChanges));
        PlayerPrefs.SetInt(Constants.soundEffectState, 1);
        Assert.Contains("[sound] point", Output(UntilScoreChanges));
    }

    [Fact]
    public void GameOverAt1000ReportsLeaderboardsAndScoreAchievements()
    {
        // A round ending at 1000 reports 100 on achievements 1 to 3, 1000 on achievement 4, and
        // 1000 to both boards, since the coin total started at 0.
        Kick();
        UntilGameOverPrep();
        gm.SetScore(1000);
        UntilGameOver();
        foreach (var n in new[] { 1, 2, 3 }) Assert.Equal(100, Social.progress["achievement_" + n]);
        Assert.Equal(1000, Social.progress["achievement_4"]);
        Assert.Equal(1000, Social.scores["board_high_score"]);
        Assert.Equal(1000, Social.scores["board_total_coins"]);
    }

    [Fact]
    public void DebugHelpersSetWhatTheyName()
    {
        // Each key that the resets should clear is set to 1 first, so the zero checks that follow
        // show the resets did it. LockedAllChars clears cat 1 and cat 4 alike.
        Launch();
        gm.SetUnlockState(1);
        gm.SetTotalScore(50);
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.charState_1));
        Assert.Equal(50, PlayerPrefs.GetInt(Constants.totalScore));
        Assert.Equal(50, gm.GetTotalScores());
        gm.SetScore(7);
        Assert.Equal(7, gm.GetScore());
        foreach (var key in new[] { "showRate", Constants.highScore, Constants.showTutorialAtBegining, Constants.charState_4 }) PlayerPrefs.SetInt(key, 1);
        gm.ResetShowRatePanel();
        gm.ResetHighScroe();
        gm.ResetTotalScore();
        gm.LockedAllChars();
        gm.ResetTutorial();
        foreach (var key in new[] { "showRate", Constants.highScore, Constants.totalScore, Constants.charState_1, Constants.charState_4, Constants.showTutorialAtBegining })
            Assert.Equal(0, PlayerPrefs.GetInt(key));
        Assert.Equal(0, gm.GetTotalScores());
    }
}
