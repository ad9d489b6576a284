/*
 * Per-character effects that PlayerScript calls into: bursts of fragment prefabs at a point, plus
 * bounce, death and bonus sounds. Each sound plays at a random volume between 0.5 and 1, and only
 * when GameManager reports sound effects on.
 */
using UnityEngine;
using System.Collections;

public class CharacterScript : MonoBehaviour {

	public GameObject[] particles;
	private TrailRenderer trail;
	private AudioSource audio;

	public AudioClip bounceSound;
	public float bounceSoundPitch;
	public AudioClip gameOverSound;
	public float gameoverSoundPitch;
	public AudioClip bonusSound;
	public float bonusSoundPitch;

	private float volLowRange = .5f;
	private float volHighRange = 1.0f;
	
	// Use this for initialization
	void Start () 
	{
		trail = GetComponent <TrailRenderer>();
		trail.sortingLayerName = "Trail";
		trail.sortingOrder = 9;

		audio = GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void PlayParticleEffect (Vector3 pos, float f)
	{
		StartCoroutine(ParticleEffect(pos, f));
	}

	IEnumerator ParticleEffect(Vector3 pos, float f)
	{
		foreach (GameObject particle in particles) {
			int minNum = particle.GetComponent<FragmentScript> ().minSpawnNum;
			int maxNum = particle.GetComponent<FragmentScript> ().maxSpawnNum;
			// The integer Range excludes its upper bound, so min 3 and max 6 spawn 3, 4 or 5
			// copies, and equal bounds spawn exactly that number.
			float n = Random.Range (minNum, maxNum);

			for (int i = 0; i < n; ++i) {
				GameObject p = Instantiate (particle, pos, Quaternion.identity) as GameObject;
				// f is the player's speed at impact, so a faster hit pushes every fragment harder.
				p.GetComponent<FragmentScript> ().SetParticle (f);
			}
		}
		yield return null;
	}

	public void PlayBounceSound()
	{
		if (GameManager.Instance.isPlaySoundEffect ())
		{
			float vol = Random.Range (volLowRange, volHighRange);
			audio.pitch = bounceSoundPitch;
			audio.PlayOneShot (bounceSound, vol);
		}
	}

	public void PlayDieSound()
	{
		if (GameManager.Instance.isPlaySoundEffect ())
		{
			float vol = Random.Range (volLowRange, volHighRange);
			audio.pitch = gameoverSoundPitch;
			audio.PlayOneShot (gameOverSound, vol);
		}
	}

	public void PlayRocketCatBonusScoreSound(int score)
	{
		if (GameManager.Instance.isPlaySoundEffect ())
		{
			float vol = Random.Range (volLowRange, volHighRange);
			// calculate pitch
			bonusSoundPitch = Mathf.Lerp(1f, 2f, Mathf.InverseLerp(1f, 5f, (float)score));
			// Score 1 gives pitch 1, score 3 gives 1.5, and any score of 5 or more gives 2 because
			// InverseLerp clamps. The result also overwrites the inspector value of
			// bonusSoundPitch.
			audio.pitch = bonusSoundPitch;
			audio.PlayOneShot(bonusSound, vol);
		}
	}
}
