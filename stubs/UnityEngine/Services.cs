// Stand-in for the ad service and the game-services platform that Unity reaches (not their code):
// no network, no ad and no account; they answer as a reachable service would.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    /// <summary>Ready once initialized; an ad ends with the stand-in-only nextResult.</summary>
    public static class Advertisement
    {
        static bool initialized;
        public static ShowResult nextResult = ShowResult.Finished;

        public static bool isSupported => true;
        public static bool isShowing => false;

        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady() => initialized;
        public static bool IsReady(string placementId) => initialized;

        public static void Show() => Console.WriteLine("[ad] interstitial shown");

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine($"[ad] {placementId ?? "default"} ends {nextResult}");
            options?.resultCallback?.Invoke(nextResult);
        }
    }
}

namespace UnityEngine
{
    /// <summary>The game-services platform: keeps each board's best score and each achievement's best progress.</summary>
    public static class Social
    {
        public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        public static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
            Console.WriteLine($"[social] score {score} on {board}");
            callback?.Invoke(true);
        }

        public static void ReportProgress(string achievementID, double progressValue, Action<bool> callback)
        {
            progress[achievementID] = Math.Max(progressValue, progress.GetValueOrDefault(achievementID));
            Console.WriteLine($"[social] progress {progressValue} on {achievementID}");
            callback?.Invoke(true);
        }
    }
}
