/*
 * Reads host events from standard input, one per line, until input ends, and plays each against
 * the scene that Scene.Build creates. Play dispatches on the first word: frames and touch drive
 * Host's frame loop, call reaches a script method by reflection, ad sets Advertisement.nextResult,
 * show prints state and saved values, and restart rebuilds. Main prints the inner cause of any
 * exception, so a bad line never ends the run.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part from typed host events, one a line: see README.md.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // As Unity's console does, an exception is reported and the game goes on.
            try { Play(line); }
            catch (Exception e) { Console.WriteLine("Exception: " + (e.InnerException ?? e)); }
        }
    }

    public static void Play(string line)
    {
        // Text after '#' is dropped and runs of spaces collapse, so "frames 3  # wait" gives
        // frames and 3; a blank or comment-only line returns at once.
        string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "frames":
                // Each frame asks for 1/60 s, which Host.Frame multiplies by Time.timeScale; a
                // count of 0 or less runs none.
                for (int i = int.Parse(words[1]); i > 0; i--) Host.Frame(1 / 60f);
                break;
            case "touch":
                // Phase names match case-insensitively and coordinates use '.' as decimal mark,
                // e.g. "touch began 640 360"; only the frame run next sees the touch, since
                // Host.Frame clears it.
                Host.Touch(Enum.Parse<TouchPhase>(words[1], true), new Vector2(float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture)));
                Host.Frame(1 / 60f);
                break;
            case "call":
                Call(words.Skip(1).ToArray());
                break;
            case "ad":
                Advertisement.nextResult = Enum.Parse<ShowResult>(words[1], true);
                break;
            case "show":
                Show();
                break;
            case "restart":
                Scene.Build();
                break;
            default:
                Console.WriteLine("? " + line);
                break;
        }
    }

    /// <summary>OBJECT METHOD [ARG]: the object's name may hold spaces, so the first split that finds both wins.</summary>
    static void Call(string[] words)
    {
        for (int i = 1; i < words.Length; i++)
        {
            // For "A B Tap": i = 1 looks for object "A" with method "B", then i = 2 for "A B" with
            // method "Tap".
            var target = GameObject.Find(string.Join(" ", words.Take(i)));
            var found = target?.GetComponentsInChildren<MonoBehaviour>().Where(c => c.gameObject == target).Select(c => (c, m: c.GetType().GetMethod(words[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)))
                .FirstOrDefault(p => p.m != null);
            if (found?.m == null) continue;
            var parameters = found.Value.m.GetParameters();
            // The one argument word, when given, is parsed for every parameter; without it each
            // takes its default, a zeroed value type or null.
            var args = parameters.Select(p => words.Length > i + 1 ? Parse(words[i + 1], p.ParameterType)
                : p.HasDefaultValue ? p.DefaultValue : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
            found.Value.m.Invoke(found.Value.c, args);
            return;
        }
        Console.WriteLine("? no active object with that method: " + string.Join(" ", words));
    }

    static object Parse(string word, Type type) =>
        type.IsEnum ? Enum.Parse(type, word, true) : Convert.ChangeType(word, type, CultureInfo.InvariantCulture);

    static void Show()
    {
        var gm = GameManager.Instance;
        var cat = GameObject.Find("PLAYERS");
        Console.WriteLine($"state {gm.CurrentGameState}, score {gm.GetScore()}, time scale {Time.timeScale:0.00}, cat {(cat == null ? "gone" : cat.transform.position.ToString())}");
        foreach (var text in GameObject.Find("Canvas").GetComponentsInChildren<Text>().Where(t => t.text != ""))
            Console.WriteLine($"  text {text.name}: {text.text.Replace("\n", " | ")}");
        foreach (var pref in PlayerPrefs.All) Console.WriteLine($"  pref {pref.Key} = {pref.Value}");
        foreach (var score in Social.scores) Console.WriteLine($"  social score {score.Key} = {score.Value}");
        foreach (var progress in Social.progress) Console.WriteLine($"  social progress {progress.Key} = {progress.Value}");
    }
}
