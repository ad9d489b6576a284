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

    /// <summary>A later launch, the tutorial swipe on Tree_1st, and the kick.</summary>
    protected void Kick(params (string key, int value)[] prefs)
    {
        Launch(prefs.Append((Constants.showTutorialAtBegining, 1)).ToArray());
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
        for (int score = gm.GetScore(), i = 0; gm.GetScore() == score && i < 600; i++) Frames(1);
    }

    protected void UntilGameOver()
    {
        for (int i = 0; gm.CurrentGameState != GameState.GameOver && i < 1200; i++) Frames(1);
        Assert.Equal(GameState.GameOver, gm.CurrentGameState);
    }

    /// <summary>A trunk branch in the cat's path, as trunks grow them.</summary>
    protected static GameObject BranchAhead()
    {
        var body = Cat.GetComponent<Rigidbody2D>();
        var prefab = FirstTrunk.GetComponent<TrunkScript>().branches[0];
        return UnityEngine.Object.Instantiate(prefab, Cat.transform.position + (Vector3)(body.velocity * 0.05f), Quaternion.identity);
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
