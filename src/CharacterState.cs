/*
 * Names four character states, from Inactive through Flying to Die.
 */
namespace Assets.Scripts
{
	public enum CharacterState
	{
		Inactive,
		Flying,
		DieAnim,
		Die
	}
}
