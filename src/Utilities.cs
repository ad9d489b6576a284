using UnityEngine;

namespace Assets.Scripts
{
	public static class Utilities
	{
		/// <summary>
		/// Carries value's place between inMin and inMax onto outMin..outMax, clamped at both ends.
		/// </summary>
		public static float Map(float outMin, float outMax, float inMin, float inMax, float value)
		{
			return Mathf.Lerp(outMin, outMax, Mathf.InverseLerp(inMin, inMax, value));
		}
	}
}
