/*
 * Player controller driven by CharacterState. Inactive holds the body still until Kick enables
 * gravity and sets Flying. Flying caps speed, turns the sprite along its velocity or spins it
 * after a branch bounce, and pays rocket bonuses. Leaving the view or hitting a TreePlatform
 * switches to DieAnim, which plays the death effects, sets GameOverPrep and moves on to Die; the
 * object is destroyed two seconds later. Start keeps only the saved character and indicator.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts;

public class PlayerScript : MonoBehaviour {

	public CharacterState CharState;
	public GameObject [] characters;
	private int chrNum;
	private GameObject chr;
	private CharacterScript chrScript;
	public GameObject [] indicators;
	private GameObject indicator;

	public float maxVel;
	public float rotateSpeed;
	private bool isSpin;
	private bool isRotate;
	public AudioClip spinSound;
	
	[SerializeField]
	private float spinPeriod;
	private float spinStartTime;
	public float spinMinPeriod;
	public float spinMaxPeriod;

	[SerializeField]
	private float spinSpeed;
	public float spinMinSpeed;
	public float spinMaxSpeed;
	
	public float bounceMinSpeed;
	public float bounceMaxSpeed;

	public Vector3 kickForce;
	private Animator animator;

	public GameObject [] rocketCatBonusScorePrefs;
	public float rocketBonusScoreCD;

	[SerializeField]
	private bool firstEnter;
	[SerializeField]
	private float startCountTime;
	[SerializeField]
	private int rocketScore;
	[SerializeField]
	private int rocketBonusScore;

	SocialManagerScript socialManager;

	// Use this for initialization
	void Start () {

		CharState = CharacterState.Inactive;
		isRotate = true;

		ChooseCharacter ();

		firstEnter = true;
		socialManager = GameObject.Find ("Manager_Social").GetComponent<SocialManagerScript> ();
	}
	
	// Update is called once per frame
	void Update () 
	{

		switch (CharState)
		{
			case (CharacterState.Inactive):

				// Runs every frame while inactive, so nothing moves the cat before Kick.
				FreezeCat();

			break;
			
			case (CharacterState.Flying):

				DisplayIndicator();

				// activate bonus score
				RocketCatBonusScore ();

				if (isSpin)
				{
					Spin();
				}
				
				// kill when side values are not right
				if (transform.position.x < GameManager.Instance.getCameraLeft () || transform.position.y < GameManager.Instance.getCameraBot ())
				{
					// Dies past the left or bottom camera edge; rising above the top only shows
					// the indicator.
					CharState = CharacterState.DieAnim;
				}

			break;

			case (CharacterState.DieAnim):

				// DieAnimation switches the state to Die before its first yield, so it starts only
				// once.
				StartCoroutine(DieAnimation());

			break;
			
			
			case (CharacterState.Die):

				StartCoroutine (DieState());

			break;
		}
	}

	void FixedUpdate () 
	{
		if (CharState == CharacterState.Flying)
		{
			ClampVel ();
			
			if (isRotate)
			{
				RotateToVelocity ();
			}
		}
	}

	void OnCollisionEnter2D (Collision2D c)
	{
		if (c.gameObject.tag == "TreePlatform")
		{
			CharState = CharacterState.DieAnim;
			Time.timeScale = 1.0f;

		}
	}
	
	void FreezeCat()
	{
		GetComponent<Rigidbody2D>().gravityScale = 0;
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
	}

	/// <summary>
	/// Velocity (1, 1) gives 45 degrees, pointing the sprite's x axis along its motion.
	/// </summary>
	void RotateToVelocity()
	{
		// get current velocity
		Vector2 dir = GetComponent<Rigidbody2D>().velocity;
		// convert to euler angle
		float angle = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg;
		// convert to quaternion
		Quaternion rot = Quaternion.AngleAxis (angle, Vector3.forward);
		// lerp to it or Slerp to it
		transform.rotation = Quaternion.Slerp (transform.rotation, rot, rotateSpeed * Time.deltaTime);
	}

	void Spin ()
	{
		// Spins at spinSpeed degrees per second until the period ends, then hands rotation back to
		// RotateToVelocity.
		if (Time.time < spinStartTime + spinPeriod)
		{
			transform.Rotate (0, 0, Time.deltaTime * spinSpeed);
		}
		else
		{
			isSpin = false;
			isRotate = true;
		}
	}

	public void StartSpin()
	{
		spinStartTime = Time.time;
		isSpin = true;
		isRotate = false;

		float charVel = GetComponent<Rigidbody2D>().velocity.magnitude;
		// Impact speed sets both values. With bounce bounds 5 and 15, a speed of 10 gives the
		// midpoint of each range, and speeds outside the bounds clamp to the ends.
		spinPeriod = Mathf.Lerp (spinMinPeriod, spinMaxPeriod, Mathf.InverseLerp (bounceMinSpeed, bounceMaxSpeed, charVel));
		spinSpeed = Mathf.Lerp (spinMinSpeed, spinMaxSpeed, Mathf.InverseLerp (bounceMinSpeed, bounceMaxSpeed, charVel));
	}
	
	void ClampVel()
	{
		GetComponent<Rigidbody2D>().velocity = Vector2.ClampMagnitude (GetComponent<Rigidbody2D>().velocity, maxVel);
	}

	public void Kick ()
	{
		CharState = CharacterState.Flying;
		
		GetComponent<Rigidbody2D>().gravityScale = 1;
		GetComponent<Rigidbody2D>().AddForce ((Vector2)kickForce);
	}

	void DisplayIndicator ()
	{
		// Shows the indicator only while the sprite's bottom edge is above the camera top, so the
		// cat is fully out of view.
		if ((transform.position.y - (chr.GetComponent<Renderer>().bounds.size.y / 2)) > GameManager.Instance.getCameraTop ())
		{
			indicator.SetActive (true);
		}
		else
		{
			indicator.SetActive (false);
		}
	}

	// enable bonus score rewards if cat is out of view for customized cd
	void RocketCatBonusScore ()
	{
		// Only character 2 earns these bonuses.
		if (chrNum == 2)
		{
			if ((transform.position.y - (chr.GetComponent<Renderer>().bounds.size.y / 2)) > GameManager.Instance.getCameraTop ())
			{
				// On each new exit above the view, this awards rocketScore, starts the cooldown,
				// shows prefab 0 below the cat and resets the bonus to 1.
				if (firstEnter)
				{
					firstEnter = false;
					startCountTime = Time.time;

					rocketBonusScore = 1;
					GameManager.Instance.ScorePlus (rocketScore);
					socialManager.SubmitAchievement (rocketScore, ScoreType.Rocket);

					Vector3 spawnPos = transform.position;
					spawnPos.y -= 4.5f;
					Instantiate (rocketCatBonusScorePrefs [0], spawnPos, Quaternion.identity);

					PlayBonusSound ();
				}
				
				// Each full cooldown spent out of view pays one more than the last. With
				// rocketScore 1, the ticks pay 2, 3, 4 and so on.
				if (startCountTime + rocketBonusScoreCD > Time.time)
				{
					// standby....
				}
				else
				{
					// give bonus score
					GameManager.Instance.ScorePlus (rocketScore + rocketBonusScore);
					socialManager.SubmitAchievement (rocketScore + rocketBonusScore, ScoreType.Rocket);

					// spawn bonus score at the indicator
					GameObject refObj = indicator.transform.FindChild ("Cat").gameObject;
					Vector3 spawnPos = refObj.transform.position;
					// The popup index is the award capped at 5, minus one, so awards of 5 or more
					// reuse the last prefab. The award must be at least 1.
					int spawnIndex = rocketScore + rocketBonusScore;
					if (spawnIndex > 5)
					{
						spawnIndex = 5;
					}

					GameObject g = rocketCatBonusScorePrefs [spawnIndex - 1];

					Instantiate (g, spawnPos, Quaternion.identity);

					PlayBonusSound ();

					rocketBonusScore++;
					startCountTime = Time.time;
				}
			}
			else
			{
				// Dropping back into view rearms the first-exit award.
				firstEnter = true;
			}
		}
	}

	public float GetRocketFuleValue ()
	{
		// Fraction of the cooldown elapsed since the last award. With a 3 second cooldown, 1.5
		// seconds in reads 0.5.
		return (Time.time - startCountTime) / rocketBonusScoreCD;
	}

	public void PlayBounceSound ()
	{
		chr.GetComponent<CharacterScript>().PlayBounceSound ();
	}

	public void PlayDieSound ()
	{
		chr.GetComponent<CharacterScript>().PlayDieSound ();
	}

	public void PlayBonusSound ()
	{
		// Passes the current award, so the bonus sound rises in pitch as awards grow.
		chr.GetComponent<CharacterScript>().PlayRocketCatBonusScoreSound (rocketScore + rocketBonusScore);
	}

	public void HitBranchAnimation()
	{
		animator.SetTrigger ("CatHitBranch");
	}

	IEnumerator DieAnimation ()
	{
		PlayDieSound ();
		animator.SetTrigger ("CatDie");
		
		// With the collider off and gravity doubled, the cat falls through everything after an
		// upward pop.
		GetComponent<CircleCollider2D>().enabled = false;
		GetComponent<Rigidbody2D>().gravityScale = 2;
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		
		GetComponent<Rigidbody2D>().AddForce (Vector2.up * Random.Range (1000, 1000));
		
		CharState = CharacterState.Die;
		
		// The camera and parallax layers both stop on GameOverPrep.
		GameManager.Instance.CurrentGameState = GameState.GameOverPrep;
		GameManager.Instance.SaveGameOverTime ();
		
		StopCoroutine (DieAnimation ());
		yield return null;
	}

	IEnumerator DieState ()
	{
		// After one second gravity jumps to 10 to drop the cat quickly, and a second later the
		// object is destroyed.
		yield return new WaitForSeconds (1.0f);
		GetComponent<Rigidbody2D>().gravityScale = 10;
		
		yield return new WaitForSeconds (1.0f);
		Destroy (gameObject);
	}

	public void ParticleEffect (Vector3 pos)
	{
		// get current velocity
		float velocity = GetComponent<Rigidbody2D>().velocity.magnitude;
		chrScript.PlayParticleEffect (pos, velocity);
	}

	/// <summary>
	/// PlayerPrefs returns 0 when no choice is saved, which selects Character_0. Every other
	/// character child is destroyed.
	/// </summary>
	void ChooseCharacter ()
	{
		// selecting character
		chrNum = PlayerPrefs.GetInt (Constants.currentCat);

		foreach (GameObject g in characters)
		{
			if (g.name != "Character_" + chrNum.ToString ())
			{
				Destroy (g.gameObject);
			}
			else
			{
				g.SetActive (true);
			}
		}

		chr = transform.FindChild ("Character_" + chrNum.ToString ()).gameObject;
		animator = chr.GetComponent<Animator> ();

		// selecting indicator
		foreach (GameObject g in indicators)
		{
			if (g.name != "Indicator_" + chrNum)
			{
				Destroy (g);
			}
			else
			{
				// Takes the indicator by index, so the array order must match the Indicator_N
				// names.
				indicator = indicators[chrNum];
			}
		}

		chrScript = chr.GetComponent<CharacterScript> ();
	}

	public int GetCharLength()
	{
		int n = characters.Length;
		return n;
	}
}
