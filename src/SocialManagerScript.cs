using UnityEngine;
using Assets.Scripts;

/// <summary>
/// Reports leaderboard scores and achievements to the game-services platform. The ids are set in the
/// scene: leaderboards by board number (0 high score, 1 total coins), achievements by the number the
/// game passes, scoreAchievements by ScoreType and charAchievements by character number.
/// </summary>
public class SocialManagerScript : MonoBehaviour {

	public string[] leaderboards;
	public string[] achievements;
	public string[] scoreAchievements;
	public string[] charAchievements;

	public void PostLeaderBoardScore(int score, int board)
	{
		Social.ReportScore(score, leaderboards[board], success => Debug.Log("Post score " + score + " to " + leaderboards[board] + ": " + success));
	}

	public void UnlockAchievement(int n)
	{
		Report(achievements[n], 100.0);
	}

	public void SubmitAchievement(int amount, int n)
	{
		AddSteps(achievements[n], amount);
	}

	public void SubmitAchievement(int amount, ScoreType type)
	{
		AddSteps(scoreAchievements[(int)type], amount);
	}

	public void UnlockCharsAchivements(int charNum)
	{
		Report(charAchievements[charNum], 100.0);
	}

	/// <summary>Incremental achievements: the amount adds to the count kept for the id, and the new count is reported.</summary>
	void AddSteps(string id, int amount)
	{
		int count = PlayerPrefs.GetInt(id) + amount;
		PlayerPrefs.SetInt(id, count);
		Report(id, count);
	}

	void Report(string id, double progress)
	{
		Social.ReportProgress(id, progress, success => Debug.Log("Report " + progress + " to " + id + ": " + success));
	}
}
