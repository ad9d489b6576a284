namespace Assets.Scripts
{
	/// <summary>
	/// Picks the incremental achievement that a bonus score counts toward.
	/// </summary>
	public enum ScoreType
	{
		Shuriken,
		Rocket,
		Pirate
	}
}
