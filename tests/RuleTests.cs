/*
 * Tests the game's rules by driving a live round through the helpers inherited from Round and then
 * checking scene objects, the game manager `gm` and PlayerPrefs. The rules covered are branch
 * growth, scale and ammo; where the cat dies; the coin count-up step and the high score; how
 * reward ads alternate; cycling through and unlocking big cats; and score-driven branching and
 * tree gaps. Tests that loop or repeat `Kick` run several rounds in a row, and the PlayerPrefs
 * values they check carry over from one round to the next.
 */
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using Xunit;

/// <summary>The rules and edge cases that the jobs rest on.</summary>
public class RuleTests : Round
{
    [Fact]
    public void BranchesAreClampedInLengthThinWhenLongAndNeedAmmo()
    {
        // A swipe that moves back to where it began grows an unturned branch, which the resting cat doesn't meet.
        Launch((Constants.showTutorialAtBegining, 1));
        // A swipe that starts and ends at the same trunk point still adds a branch, and that
        // branch has a z rotation of 0.
        Swipe(Trunk(), Trunk());
        var unturned = FirstTrunk.GetComponentsInChildren<TreeBranchScript>().Single();
        Assert.Equal(0f, unturned.transform.rotation.eulerAngles.z);
        Assert.False(unturned.GetComponent<FadeAway>().enabled);

        Kick();
        Swipe(Trunk(-100), Trunk(600));
        // Picks out the only branch longer than 1 on y; a swipe from -100 to 600 must be clamped
        // to 1.5 long and thinned to 0.5 wide.
        var longest = FirstTrunk.GetComponentsInChildren<TreeBranchScript>().Select(b => b.transform).Single(b => b.localScale.y > 1);
        Assert.Equal(1.5f, longest.localScale.y);
        Assert.Equal(0.5f, longest.localScale.x);

        // A swipe that starts in the sky grows once it slides onto the trunk, and only once.
        Touch(TouchPhase.Began, new Vector2(300, 600));
        // A touch that begins off the trunk adds nothing yet, so the count stays at 2.
        Assert.Equal(2, FirstTrunk.GetComponentsInChildren<TreeBranchScript>().Length);
        Touch(TouchPhase.Moved, Trunk(40));
        Touch(TouchPhase.Moved, Trunk(80));
        Touch(TouchPhase.Ended, Trunk(80));
        // After two moves onto the trunk and an end, exactly one more branch has grown.
        Assert.Equal(3, FirstTrunk.GetComponentsInChildren<TreeBranchScript>().Length);

        // With the ammo bar empty, the next swipe adds no branch and the count stays at 3.
        Assert.True(gm.branchAmmoBar.isEmpty());
        Swipe(Trunk(), Trunk(100));
        Assert.Equal(3, FirstTrunk.GetComponentsInChildren<TreeBranchScript>().Length);
    }

    [Fact]
    public void CatDiesOnATreePlatformOrOffTheLeftOrBottomEdge()
    {
        Kick();
        // Moving the cat onto Tree_1st's TreePlatform must end the round within two frames.
        Cat.transform.position = GameObject.Find("Tree_1st").transform.Find("TreePlatform").position;
        Frames(2);
        Assert.Equal(GameState.GameOverPrep, gm.CurrentGameState);
        Assert.Equal(CharacterState.Die, Player.CharState);

        Kick();
        Frames(5);
        // One unit past the camera's left edge, and below on the next check, counts as off screen.
        Cat.transform.position = new Vector3(gm.getCameraLeft() - 1, 0);
        Frames(2);
        Assert.Equal(GameState.GameOverPrep, gm.CurrentGameState);

        Kick();
        Frames(5);
        Cat.transform.position = new Vector3(Cat.transform.position.x, gm.getCameraBot() - 1);
        Frames(2);
        Assert.Equal(GameState.GameOverPrep, gm.CurrentGameState);
    }

    [Fact]
    public void CoinsCountUpByOneUnder40AndNeverBelowZeroAndALowerRoundKeepsTheBest()
    {
        // 1010 coins in steps of 25 overshoot the last 10.
        foreach (var (score, step, best) in new[] { (1010, 25, 1010), (30, 1, 1010), (2050, 50, 2050) })
        {
            Kick();
            UntilGameOverPrep();
            gm.SetScore(score);
            UntilGameOver();
            Assert.Equal(step, gm.GetDecreaseAmt());
            Until(() => gm.GetTotalScoresToAdd() <= 0, 600);
            // An exact 0 after the wait shows the count-down stops at zero rather than going below
            // it.
            Assert.Equal(0, gm.GetTotalScoresToAdd());
            Frames(1);
            Assert.Contains("COINS:" + PlayerPrefs.GetInt(Constants.totalScore), Text("GameOverScore"));
            Assert.Equal(best, PlayerPrefs.GetInt(Constants.highScore));
        }
    }

    [Fact]
    public void RewardAdsWaitTheirPeriodBetweenShows()
    {
        Launch();
        var ads = Get<AdsManagerScript>("AdsManager");
        // Readiness flips with each reduce call: false at launch, then true, false, true.
        Assert.False(ads.ifShowRewardAds());
        ads.reduceRewardAdsWaitPeriod();
        Assert.True(ads.ifShowRewardAds());
        ads.reduceRewardAdsWaitPeriod();
        Assert.False(ads.ifShowRewardAds());
        ads.reduceRewardAdsWaitPeriod();
        Assert.True(ads.ifShowRewardAds());
    }

    [Fact]
    public void BigCatsWrapAndOnlyAReadyCatCanBeUnlocked()
    {
        Kick();
        UntilGameOverPrep();
        gm.SetScore(40);
        UntilGameOver();
        var manager = Get<BigCatManager>("BigCatManager");
        manager.CharacterChange();
        // Unlocking with only 40 coins leaves charState_1 at 0 and spends nothing.
        manager.UnlockCharButtonAction();
        Assert.Equal(0, PlayerPrefs.GetInt(Constants.charState_1));
        Assert.Equal(40, PlayerPrefs.GetInt(Constants.totalScore));
        // Five changes in all wrap the choice back to big cat 0.
        for (int i = 0; i < 4; i++) manager.CharacterChange();
        Frames(1);
        Assert.Equal(0, manager.GetCurChooseBigCat());
        Assert.NotNull(GameObject.Find("Image_Big Cat_0"));
        Assert.Equal(0, PlayerPrefs.GetInt(Constants.currentCat));
    }

    [Fact]
    public void HigherScoresGrowTrunkBranchesAndWidenTreeGaps()
    {
        Kick();
        var trees = GameObject.Find("TreeSpawner").GetComponent<TreeSpawnerScript>();
        // Sets the score, spawns 20 trees alternating between the two prefabs five units apart,
        // waits a frame and reports whether any trunk grew a branch.
        bool Branched(int score)
        {
            gm.SetScore(score);
            var grown = Enumerable.Range(0, 20).Select(i => Object.Instantiate(trees.trees[i % 2], new Vector3(100 + i * 5, -5), Quaternion.identity)).ToList();
            Frames(1);
            return grown.Any(t => t.transform.Find("Trunk").GetComponentsInChildren<TreeBranchScript>().Any());
        }
        Assert.False(Branched(100));
        Assert.True(Branched(1000));
        float x = trees.transform.position.x;
        // Once the spawner moves, at the score of 1000 left by the last call, the right range
        // offset is 6.
        Until(() => trees.transform.position.x != x);
        Assert.Equal(6, trees.rightRangeOffset);
    }
}
