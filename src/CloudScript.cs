/*
 * Drifting cloud pickup. It starts at a random x inside the camera's span and a random y between
 * the CloudTop and CloudBot markers, with random speed and size. A flying player or a shuriken
 * that touches it hides it, disables its collider, bursts particles, rolls a score of 1 to 4 and
 * adds that score to the game. Once it drifts fully past the left camera edge, Reset moves it
 * beyond the right edge, makes it visible and collidable again and rerolls position, scale and
 * speed, so the same cloud is reused rather than respawned.
 */
using UnityEngine;
using Assets.Scripts;

public class CloudScript : MonoBehaviour {

	private Transform topBound;
	private Transform botBound;
	
	public float minSpeed;
	public float maxSpeed;

	public float minScale;
	public float maxScale;

	public ParticleSystem particle;
	public AudioClip coinPickUpSound;
	public AudioSource audio;

	public ComboScript cloudText;

	int score = 1;

	private float volLowRange = .5f;
	private float volHighRange = 1.0f;

	SocialManagerScript socialManager;

	// Use this for initialization
	void Start () 
	{
		socialManager = GameObject.Find("Manager_Social").GetComponent<SocialManagerScript>();

		float f = Random.Range (GameManager.Instance.getCameraLeft (), GameManager.Instance.getCameraRight ());
		RandomPos (f);
		RandomVel ();
		RandomScale ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		Reset ();
		
		if (GameManager.Instance.CurrentGameState == GameState.GameOver)
		{
			Destroy (gameObject);
		}
	}
	
	void OnTriggerEnter2D (Collider2D c)
	{
		if (c.tag == "Player") 
		{
			// A player in any other state passes through without collecting.
			if (c.GetComponent<PlayerScript>().CharState == CharacterState.Flying)
			{
				Debug.Log ("Player Collects Cloud!");
				
				Disappear ();
				TurnOffCollider ();
				PlayParticle ();
				// The score is rolled before it is added, so the popup text and the achievement
				// show that same fresh roll.
				RandomScore ();

				GameManager.Instance.ScorePlus (score);
				PlayPickupSound ();

				cloudText.SetCombo (transform.position, score.ToString () );
			}

			
		} else if (c.tag == "Shuriken") {
			Debug.Log ("Shuriken Collects Cloud!");
			
			Disappear ();
			TurnOffCollider ();
			PlayParticle ();
			RandomScore ();

			GameManager.Instance.ScorePlus (score);
			socialManager.SubmitAchievement (score, ScoreType.Shuriken);

			PlayPickupSound ();

			cloudText.SetCombo (transform.position, score.ToString () );
				
		}
	}

	void RandomVel ()
	{
		Vector3 vel = Vector3.zero;
		vel.x = Random.Range (minSpeed, maxSpeed);
		GetComponent<Rigidbody2D>().velocity = vel;
	}

	void RandomPos (float xPos)
	{
		// secure boundaries
		topBound = GameObject.Find ("CloudTop").transform;
		botBound = GameObject.Find ("CloudBot").transform;
		
		// mess up cloud pos
		Vector3 refPos = transform.position;
		refPos.x = xPos;
		refPos.y = Random.Range (botBound.position.y, topBound.position.y);
		transform.position = refPos;
	}

	void RandomScale ()
	{
		// mess up cloud scale
		Vector3 refScale = transform.localScale;
		float n = Random.Range (minScale, maxScale);
		refScale.x = n;
		refScale.y = refScale.x;
		transform.localScale = refScale;
	}

	void Reset ()
	{
		// Waits until the whole sprite, half its width past its centre, has left the left edge.
		if (transform.position.x < GameManager.Instance.getCameraLeft () - (GetComponent<Renderer>().bounds.size.x / 2))
		{
			float xPos = GameManager.Instance.getCameraRight () + (GetComponent<Renderer>().bounds.size.x / 2);

			StopParticle ();
			Appear ();
			TurnOnCollider ();

			RandomPos (xPos);
			RandomScale ();
			RandomVel ();
		}
	}

	void PlayParticle ()
	{
		float n = transform.localScale.x;

		// Maps scale to burst size: the smallest cloud gives 1, the largest 2, and a midway scale
		// 1.5.
		n = Mathf.Lerp (1f, 2f, Mathf.InverseLerp (minScale, maxScale, transform.localScale.x));

		particle.startSize = n;
		particle.Play ();
	}
	
	void StopParticle ()
	{
		particle.Stop ();
	}

	void Disappear ()
	{
		Color col = GetComponent<SpriteRenderer>().color;
		col.a = 0;
		GetComponent<SpriteRenderer>().color = col;
	}

	void Appear()
	{
		Color col = GetComponent<SpriteRenderer>().color;
		// Restores the partial opacity of 150 out of 255 after Disappear set alpha to zero.
		col.a = 150f / 255f;
		GetComponent<SpriteRenderer>().color = col;
	}

	void TurnOnCollider()
	{
		GetComponent<Collider2D>().enabled = true;
	}

	void TurnOffCollider()
	{
		GetComponent<Collider2D>().enabled = false;
	}

	void PlayPickupSound ()
	{ 
		if (GameManager.Instance.isPlaySoundEffect ())
		{
			float vol = Random.Range (volLowRange, volHighRange);
			audio.PlayOneShot (coinPickUpSound, vol);
		}
	}

	void RandomScore()
	{
		// adjust chance on changing scoreAmount
		float n = Random.Range(0, 100);
		// The integer Range gives 0 to 99, so the odds are 80% for score 1, 10% for 2, 5% for 3
		// and 5% for 4.
		if (n < 80)
		{
			score = 1;
		}
		else if (n < 90)
		{
			score = 2;
		}
		else if (n < 95)
		{
			score = 3;
		}
		else
		{
			score = 4;
		}
	}
}
