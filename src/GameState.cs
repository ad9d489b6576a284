/*
 * Names six game phases, from tutorial through playing to game over.
 */
namespace Assets.Scripts
{
	public enum GameState
	{
		TutorialAnimation,
		Tutorial,
		Playing,
		GameOverCountScore,
		GameOverPrep,
		GameOver
	}
}
