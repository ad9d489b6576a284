using UnityEngine;

/// <summary>
/// Disabled until something enables it; then turns the object about z.
/// </summary>
public class SpinScript : MonoBehaviour {

	public float spinSpeed;

	void Update () {
		transform.Rotate(0, 0, spinSpeed * Time.deltaTime);
	}
}
