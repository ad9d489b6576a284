/*
 * Branch that breaks when the player hits it. It flags the hit and sets the combo to 1 in
 * GameManager. A player with PlayerScript bounces, animates, bursts fragments at the contact point
 * and spins. The branch then fades, detaches and falls with all its colliders off.
 */
using UnityEngine;
using Assets.Scripts;

public class TreeBranchScript : MonoBehaviour {

	public AudioClip bounceSound;

	void OnCollisionEnter2D (Collision2D c)
	{
		if (c.gameObject.tag == "Player")
		{
			if (GameManager.Instance != null)
			{
				GameManager.Instance.hitBranch = true;
				GameManager.Instance.SetCombo (1);
			}
			
			if (c.gameObject.GetComponent<PlayerScript>() != null)
			{
				PlayerScript player = c.gameObject.GetComponent<PlayerScript>();

				player.PlayBounceSound ();
				player.HitBranchAnimation ();
				Vector3 v = c.contacts[0].point;
				player.ParticleEffect (v);
				player.StartSpin();
			}
			else
			{
				// Without PlayerScript, the branch plays its own sound, turns on the other
				// object's SpinScript and saves the sound-effect setting as 1.
				GetComponent<AudioSource> ().PlayOneShot (bounceSound);

				c.gameObject.GetComponent<SpinScript> ().enabled = true;
				PlayerPrefs.SetInt (Constants.soundEffectState, 1);
			}

			// disable everything to make the branch disappear
			GetComponent<FadeAway>().enabled = true;
			Component [] fade = gameObject.GetComponentsInChildren<FadeAway>();
			foreach (FadeAway f in fade)
			{
				f.enabled = true;
			}
			
			transform.parent = null;
			GetComponent<Collider2D>().enabled = false;
			
			Component [] coll = gameObject.GetComponentsInChildren<BoxCollider2D>();
			foreach (BoxCollider2D b in coll)
			{
				b.enabled = false;
			}
			
			gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
		}
	}
}
