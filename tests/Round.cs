using System;
using System.IO;
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh launch of the example's scene for each test, with PlayerPrefs and the platforms reset.</summary>
public abstract class Round
{
    protected GameManager gm;
    /// <summary>Tree_1st's trunk on the screen now, at its middle (496, 144 at launch) and dy pixels above.</summary>
    protected static Vector2 Trunk(float dy = 0) => (Vector2)Camera.main.WorldToScreenPoint(FirstTrunk.transform.position) + new Vector2(0, dy);

    protected Round()
    {
        PlayerPrefs.DeleteAll();
        Social.scores.Clear();
        Social.progress.Clear();
        Advertisement.nextResult = ShowResult.Finished;
        UnityEngine.Random.InitState(7);
        gm = Scene.Build();
    }

    /// <summary>A new launch with these stored values.</summary>
    protected void Launch(params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        gm = Scene.Build();
        Frames(1);
    }

    protected static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Host.Frame(1 / 60f);
    }

    protected static void Touch(TouchPhase phase, Vector2 at)
    {
        Host.Touch(phase, at);
        Host.Frame(1 / 60f);
    }

    protected static void Swipe(Vector2 from, Vector2 to)
    {
        Touch(TouchPhase.Began, from);
        Touch(TouchPhase.Moved, to);
        Touch(TouchPhase.Ended, to);
    }

    /// <summary>A later launch, the rate board already seen unless set, the tutorial swipe on Tree_1st, and the kick.</summary>
    protected void Kick(params (string key, int value)[] prefs)
    {
        Launch(prefs.Prepend(("showRate", 1)).Append((Constants.showTutorialAtBegining, 1)).ToArray());
        Swipe(Trunk(), Trunk() + new Vector2(60, 60));
        Frames(2);
    }

    protected static GameObject Cat => GameObject.Find("PLAYERS");
    protected static PlayerScript Player => Cat.GetComponent<PlayerScript>();
    protected static GameObject FirstTrunk => GameObject.Find("Tree_1st").transform.Find("Trunk").gameObject;
    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;

    protected void UntilScoreChanges()
    {
        int score = gm.GetScore();
        Until(() => gm.GetScore() != score, 600);
    }

    /// <summary>Frames until done, at most a bound, and then it must be done.</summary>
    protected static void Until(Func<bool> done, int bound = 1200)
    {
        for (int i = 0; !done() && i < bound; i++) Frames(1);
        Assert.True(done());
    }

    protected void UntilGameOverPrep() => Until(() => gm.CurrentGameState == GameState.GameOverPrep);

    protected void UntilGameOver() => Until(() => gm.CurrentGameState == GameState.GameOver);

    /// <summary>Once the cat falls fast, a grown branch lying flat just under its path.</summary>
    protected GameObject BranchBelow()
    {
        var body = Cat.GetComponent<Rigidbody2D>();
        Until(() => body.velocity.y < -5);
        return UnityEngine.Object.Instantiate(gm.branchPrefabs[0], Cat.transform.position + (Vector3)(body.velocity * 0.05f) + new Vector3(0, -0.6f), Quaternion.Euler(0, 0, 90));
    }

    protected static void NoClouds(int from = 1)
    {
        for (int i = from; i <= 4; i++) UnityEngine.Object.Destroy(GameObject.Find("Cloud_" + i));
    }

    protected static string Output(Action action)
    {
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(old); }
        return log.ToString();
    }
}
