/*
 * Collects the PlayerPrefs key strings and the compile-time tuning numbers for swipe branches,
 * trunk branch chances, positions, scales and angles, and the score cap.
 */
namespace Assets.Scripts
{
	/// <summary>
	/// PlayerPrefs keys and tuning numbers. Keys that other scripts also write as literals must keep
	/// those same strings. Angles are in degrees, left positive and right negative.
	/// </summary>
	public static class Constants
	{
		//PlayerPrefs keys
		public const string showTutorialAtBegining = "showTutorialAtBegining";
		/// <summary>
		/// A key's string need not match its member name: highScore saves under "Highest Score" and
		/// charState_1 under "Unlock NinjaCat"; changing a string leaves earlier saves under the
		/// old key.
		/// </summary>
		public const string highScore = "Highest Score";
		public const string totalScore = "TotalScore";
		public const string currentCat = "currentCat";
		public const string charState_1 = "Unlock NinjaCat";
		public const string charState_2 = "charState_2";
		public const string charState_3 = "charState_3";
		public const string charState_4 = "charState_4";
		public const string soundEffectState = "soundEffectState";
		public const string showTapBigCatTutorial = "showTapBigCatTutorial";

		//swipe branches
		public const float MinBranchLength = 0.5f;
		public const float MaxBranchLength = 1.5f;
		public const float MinBranchWidth = 0.5f;

		/// <summary>
		/// Equals the maxScore that Scene gives the GameManager.
		/// </summary>
		public const int maxScore = 1000;

		//trunk branches
		public const float growBranch1MinChance = 20f;
		public const float growBranch1MaxChance = 60f;
		public const float growBranch2MinChance = 10f;
		public const float growBranch2MaxChance = 40f;
		public const float growBranch2LChance = 50f;

		public const float branch1MinYPos = 0.5f;
		public const float branch1MaxYPos = 1.5f;
		public const float branch2MinYPos = 0.3f;
		public const float branch2MaxYPos = 0.8f;
		public const float Branch2Scale = 0.85f;

		public const float minTrunkHeightScale = 0.8f;
		public const float maxTrunkHeightScale = 1.2f;

		public const float branch1MinLAngle = 50f;
		public const float branch1MaxLAngle = 70f;
		public const float branch1MinRAngle = -50f;
		/// <summary>
		/// Right ranges are the left ones negated, so their Max is numerically the smaller: -70 is
		/// below -50.
		/// </summary>
		public const float branch1MaxRAngle = -70f;

		public const float branch2MinLLAngle = 20f;
		public const float branch2MaxLLAngle = 45f;
		public const float branch2MinLRAngle = -20f;
		public const float branch2MaxLRAngle = -45f;
		public const float branch2MinRLAngle = 20f;
		public const float branch2MaxRLAngle = 45f;
		public const float branch2MinRRAngle = -20f;
		public const float branch2MaxRRAngle = -45f;
	}
}
