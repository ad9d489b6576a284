/*
 * Score token that adds scoreAmt to the game score as soon as it starts, reports a Pirate
 * achievement when flagged, and then glides toward a named child of the main camera.
 */
using UnityEngine;
using Assets.Scripts;

public class MoveToObjScript : MonoBehaviour {

	public Transform scorePos;

	private float speed;
	public float minSpeed;
	public float maxSpeed;

	public int scoreAmt;

	private float startTime;

	[TextArea]
	public string targetName;

	SocialManagerScript socialManager;

	public bool isPirateParticle;

	// Use this for initialization
	void Start () 
	{
		socialManager = GameObject.Find("Manager_Social").GetComponent<SocialManagerScript>();

		scorePos = Camera.main.transform.FindChild (targetName).transform;

		GameManager.Instance.ScorePlus (scoreAmt);

		if (isPirateParticle) {
			socialManager.SubmitAchievement (scoreAmt, ScoreType.Pirate);
		}

		speed = Random.Range (minSpeed, maxSpeed);

		if (transform.parent != null) {
			transform.parent.DetachChildren ();
		}

	}

	// Update is called once per frame
	void Update () 
	{
		// Each frame covers a fraction of the remaining gap, so the token slows near the target
		// rather than stopping on it.
		transform.position = Vector3.Lerp (transform.position, scorePos.position, Time.deltaTime * speed);
	}
}
