using UnityEngine;
using Assets.Scripts;

/// <summary>
/// Trunk that scores one point with a sound when the player passes it, and removes its parent once
/// well off the left edge of the camera. Branch count and steepness grow with the score read in
/// Start.
/// </summary>
public class  TrunkScript : MonoBehaviour {

	public GameObject[] branches;
	//array storage for branches prefabs

	GameObject l_1; //first left branch
	GameObject r_1; //first right branch

	bool growl_1 = false; //chance to grow left branch
	bool growr_1 = false; //chance to grow right branch

	/// <summary>
	/// Compared against Random.Range(0,100), so it works as a percentage: 0 never grows a branch
	/// and 100 or more always does.
	/// </summary>
	public float grow1Chance;  //percentage for left & right branches to grow
	
	public float branch1MinLAngle;
	public float branch1MaxLAngle;
	
	public float branch1MinRAngle;
	public float branch1MaxRAngle;
	
	public float branch1MaxYPos;
	
	GameObject l_2; //second left branch
	GameObject r_2; //second right branch
	
	bool growl_2=false; //chance to grow second left branch
	bool growr_2=false; //chance to grow second right branch
	
	public float grow2Chance;

	public float grow2MinLLAngle;
	//left-left branch's min left angle
	public float grow2MaxLLAngle;
	//left-left branch's max left angle
	public float grow2MinLRAngle;
	//left-left branch's min right angle
	public float grow2MaxLRAngle;
	//left-left branch's max right angle
	
	public float grow2MinRLAngle;
	//right-left branch's min left angle
	public float grow2MaxRLAngle;
	//right-left branch's max left angle
	public float grow2MinRRAngle;
	//right-left branch's min right angle
	public float grow2MaxRRAngle;
	//right-left branch's max right angle
	
	public float grow2Pos;
	
	/// <summary>
	/// Both flags are read only in Start, so changing them later has no effect on a trunk already
	/// spawned.
	/// </summary>
	public bool randomHeight;
	//set random height for trunks	
	public bool randomBranches; 
	//randomize branch for trunk
	
	//gameObject reference
	GameObject player;
	
	//Scoring flag
	bool scored;
	
	//Audio Clip
	public AudioClip pointSound;
	
	private AudioSource audio;
	
	private float volLowRange = 0.5f;
	private float volHighRange = 1.0f;
	
	
	// Use this for initialization
	void Start () {
		if(randomHeight)
		{
			RandomHeight();
		}
		
		if(randomBranches)
		{
			// Order matters: the chance, position and angle ranges must be computed from the
			// current score before RandomBranches reads them.
			CalGrowChance();
			CalGrowPos();
			CalGrowAngle();
			RandomBranches();
		}

		// Scoring waits until this object exists; if it is missing, player stays null and the
		// trunk never scores but still destroys itself.
		player = GameObject.Find("PLAYERS");
		audio = GetComponent<AudioSource>(); 
		audio.pitch = 1.0f;
	}
	
	// Update is called once per frame
	void Update () {
		// The scored flag makes each trunk score at most once, even though the player stays past
		// it for many frames.
		if((GameManager.Instance.CurrentGameState==Assets.Scripts.GameState.Playing)
		   &&(player!=null))
		{
        	if((player.transform.position.x >= transform.position.x)&&(!scored))
        	{
				Vector3 scorePosition=transform.position;
				// Shows the score popup at the top of the trunk, offset by the full rendered
				// height above its position.
				scorePosition.y+=GetComponent<Renderer>().bounds.size.y;
				GameManager.Instance.ScorePlus(scorePosition);
				PlayPointSound();
				scored=true;
			}
		}
		
		// Runs in every game state, so trunks are still cleaned up while the game is paused or
		// over.
		SelfDestroy();
	}
	
	void SelfDestroy()
	{
		// Destroys the parent, not just this trunk, and only after the right edge is 8 units past
		// the camera's left edge.
		if(transform.position.x+(GetComponent<Renderer>().bounds.size.x) < GameManager.Instance.getCameraLeft()-8)
		{
			Destroy(transform.parent.gameObject);
		}
	}
	
	void CalGrowChance()
	{
		//grow1Chance
		if(GameManager.Instance.GetScore() < 200)
		{
			grow1Chance = 0f;
		}else
		{
			// No first branches below a score of 200. From there the chance climbs linearly and
			// reaches the maximum at 80% of maxScore, then stays there because InverseLerp clamps.
			grow1Chance = Mathf.Lerp(Constants.growBranch1MinChance, Constants.growBranch1MaxChance, Mathf.InverseLerp(200f, Constants.maxScore*0.80f, (float)GameManager.Instance.GetScore()));
		}
		
		//grow2Chance
		if(GameManager.Instance.GetScore() < 450)
		{
			// The cutoff is 450 but the ramp starts at 550, so scores from 450 to 550 give
			// InverseLerp 0 and the minimum chance, not zero.
			grow2Chance = 0f;
		}else
		{
			grow2Chance = Mathf.Lerp(Constants.growBranch2MinChance, Constants.growBranch2MaxChance, Mathf.InverseLerp(550f, Constants.maxScore*0.9f, (float)GameManager.Instance.GetScore()));
		}
	}
	
	void CalGrowAngle(){
		

		//min left angle,max left angle,min right angle,max right angle change while score is high
		if(GameManager.Instance.GetScore()<200)
		{
			branch1MinLAngle = Constants.branch1MinLAngle;
			branch1MaxLAngle = Constants.branch1MaxLAngle;
		}
		else
		{
			// The minimum left angle shrinks to 76.5% of its base by 55% of maxScore, while the
			// maximum ramps from the base minimum up to the maximum by 80%.
			branch1MinLAngle	=	Mathf.Lerp	(	Constants.branch1MinLAngle,
											Constants.branch1MinLAngle*0.765f,
											Mathf.InverseLerp	(	200f,
																Constants.maxScore*0.55f,
																(float)GameManager.Instance.GetScore()
																)
											);

			branch1MaxLAngle	=	Mathf.Lerp	(	Constants.branch1MinLAngle,
												Constants.branch1MaxLAngle,
												Mathf.InverseLerp	(	200f,
																		Constants.maxScore*0.8f,	
																		(float)GameManager.Instance.GetScore()
																		)
											);
		}
		if(GameManager.Instance.GetScore()<200)
		{
			branch1MinRAngle = Constants.branch1MinRAngle;
			branch1MaxRAngle = Constants.branch1MaxRAngle;
		}
		else
		{
			// The minimum right angle grows to 107.3% of its base by 60% of maxScore, and the
			// maximum ramps up as on the left.
			branch1MinRAngle	=	Mathf.Lerp	(	Constants.branch1MinRAngle,
											Constants.branch1MinRAngle*1.073f,
											Mathf.InverseLerp	(	200f,
																Constants.maxScore*0.6f,	
																(float)GameManager.Instance.GetScore()
																)
											);
			
			branch1MaxRAngle	=	Mathf.Lerp	(	Constants.branch1MinRAngle,
												Constants.branch1MaxRAngle,
												Mathf.InverseLerp	(	200f,
																		Constants.maxScore*0.8f,	
																		(float)GameManager.Instance.GetScore()
																		)
											);
		}
								
		
	}
	
	void CalGrowPos(){
		//max Y position change while score is high
		if(GameManager.Instance.GetScore()<200)
		{
			// Below 200 the range collapses to a single height, so first branches sit at
			// branch1MinYPos.
			branch1MaxYPos = Constants.branch1MinYPos;
		}
		else
		{
			branch1MaxYPos		=	Mathf.Lerp	(	Constants.branch1MinYPos, 
												Constants.branch1MaxYPos, 
												Mathf.InverseLerp	(	200f,
																		Constants.maxScore*0.8f,
																		(float)GameManager.Instance.GetScore()
																		)
										);
		}
	}
	
	void RandomBranches()
	{
		//check left branches grow chance and save to flag
		if(Random.Range( 0.0f, 100.0f ) < grow1Chance)
		{ 
			growl_1 = true; 
		}else 
		{
			growl_1 = false; 
		}
		//if left branches grow chance is true, continue to check left left branch's grow chance
		if(growl_1)
		{
			// A second branch is only rolled when its first branch grew, because it is parented to
			// that branch.
			if(Random.Range( 0.0f, 100.0f ) < grow2Chance)
			{ 
				growl_2 = true; 
			}else 
			{
				growl_2 = false; 
			}
		}else
		{
			growl_2=false;
		}
		
		//check right branches grow chance and save to flag
		if(Random.Range( 0.0f, 100.0f ) < grow1Chance){ 
			growr_1 = true; 
		} 
		else 
		{ 
			growr_1 = false; 
		}
		//if right branches grow chance is true, continue to check right right branch's grow chance
		if(growr_1)
		{
			if(Random.Range( 0.0f, 100.0f ) < grow2Chance)
			{ 
				growr_2 = true; 
			}else 
			{
				growr_2 = false; 
			}
		}else
		{
			growr_2=false;
		}
		
		//generate first left branches
		if(growl_1)
		{
			// Random.Range with int arguments excludes the upper bound, so every prefab index is
			// valid. An empty branches array makes this index throw.
			int i = Random.Range( 0, branches.Length );
			l_1 = Instantiate( branches[i], transform.position, Quaternion.identity ) as GameObject;
			l_1.transform.SetParent(transform);
		}
		
		
		//generate second left branches
		if(growl_2){
			int i = Random.Range( 0, branches.Length );
			l_2 = Instantiate( branches[i], transform.position, Quaternion.identity ) as GameObject;
			// Parented to the first branch, so the position, scale and angle set below are
			// relative to it and inherit its rotation.
			l_2.transform.SetParent(l_1.transform);
		}
		
		//rotate second left branches if exist
		if(growl_2){
			l_2.transform.localPosition = new Vector3(0f, Random.Range(Constants.branch2MinYPos,Constants.branch2MaxYPos), 0f);
			l_2.transform.localScale = new Vector3(Constants.Branch2Scale, Constants.Branch2Scale, 1f);
			
			if(Random.Range(0.0f, 100.0f) < Constants.growBranch2LChance)
			{
				l_2.transform.localEulerAngles = new Vector3(0f, 0f, Random.Range(Constants.branch2MinLLAngle, Constants.branch2MaxLLAngle));
			}else
			{
				l_2.transform.localEulerAngles = new Vector3(0f, 0f, Random.Range(Constants.branch2MinLRAngle, Constants.branch2MaxLRAngle));
			}
		}
		
		//rotate first left branches if exist
		if(growl_1)
		{
			// The height is drawn between the fixed minimum and the score-dependent maximum
			// computed in CalGrowPos.
			l_1.transform.localPosition = new Vector3(0f, Random.Range(Constants.branch1MinYPos,branch1MaxYPos), 0f);
			float ranBranch1Scale=Random.Range(1.0f,1.2f);
			l_1.transform.localScale = new Vector3(ranBranch1Scale,ranBranch1Scale, 1f);
			l_1.transform.localEulerAngles = new Vector3(0f, 0f, Random.Range(branch1MinLAngle, branch1MaxLAngle));
		}
		
		//generate first right branches
		if(growr_1)
		{
			int i = Random.Range( 0, branches.Length );
			r_1 = Instantiate( branches[i], transform.position, Quaternion.identity ) as GameObject;
			r_1.transform.SetParent(transform);
		}
		
		//generate second right branches
		if(growr_2){
			int i = Random.Range( 0, branches.Length );
			r_2 = Instantiate( branches[i], transform.position, Quaternion.identity ) as GameObject;
			r_2.transform.SetParent(r_1.transform);
		}
		
		//Rotate second right branches if exist
		if(growr_2){
			r_2.transform.localPosition = new Vector3(0f, Random.Range(Constants.branch2MinYPos,Constants.branch2MaxYPos), 0f);
			// X and Y are drawn separately, so right second branches can stretch unevenly, unlike
			// left ones, which use a single Constants.Branch2Scale.
			r_2.transform.localScale = new Vector3(Random.Range(0.8f,0.9f), Random.Range(0.8f,0.9f), 1f);
			
			if(Random.Range(0.0f, 100.0f) < Constants.growBranch2LChance)
			{
				r_2.transform.localEulerAngles = new Vector3(0f, 0f, Random.Range(Constants.branch2MinRLAngle, Constants.branch2MaxRLAngle));
			}else
			{
				r_2.transform.localEulerAngles = new Vector3(0f, 0f, Random.Range(Constants.branch2MinRRAngle, Constants.branch2MaxRRAngle));
			}
		}
		
		//Rotate first right branches if exist
		if(growr_1)
		{
			r_1.transform.localPosition = new Vector3(0f, Random.Range(Constants.branch1MinYPos,branch1MaxYPos), 0f);
			r_1.transform.localScale = new Vector3(Random.Range(0.9f,1.1f), Random.Range(0.9f,1.1f), 1f);
			
			r_1.transform.localEulerAngles = new Vector3(0f, 0f,Random.Range(branch1MinRAngle, branch1MaxRAngle));
		}
	}
	
	//random the height for trunk
	void RandomHeight()
	{
		// The same value goes to both X and Y, so the trunk scales uniformly and keeps its
		// proportions.
		float ranHeight = Random.Range(Constants.minTrunkHeightScale,Constants.maxTrunkHeightScale);
		Vector3 ScaleHeight = transform.localScale;
		ScaleHeight.y = ranHeight;
		ScaleHeight.x = ranHeight;
		transform.localScale = ScaleHeight;
	}
	
	public void PlayPointSound()
	{
		if(GameManager.Instance.isPlaySoundEffect())
		{
		float addedSpeed = 0;
		// Pitch rises from 1 at a combo of 10 or less to 3 at a combo of 50 or more; a combo of 30
		// gives 2.
		addedSpeed = Mathf.Lerp(1,3,Mathf.InverseLerp(10,50,(float)GameManager.Instance.GetCombo()));
		audio.pitch = addedSpeed; 
		float vol = Random.Range(volLowRange, volHighRange);
		// Plays through a second lookup of the component instead of the cached audio field.
		GetComponent<AudioSource>().PlayOneShot(pointSound,vol);
		}
	}
	
}
