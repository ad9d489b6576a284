/*
 * Shows a "+score" label at a world point's screen position, then lerps it toward destinationRect.
 * Each frame it fades the label by how much of the starting distance is left.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboScript : MonoBehaviour {

	public RectTransform canvasRectT;

	public RectTransform comboTextRect;
	public RectTransform destinationRect;
	public Text comboText;
	
	Vector3 comboPos;

	bool goUp;
	public float speed;

	float initDist;

	void Awake()
	{

	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		ComboFadeOut();
		
		if (goUp)
		{
			ComboGoUp();
		}
		
	}

	public void SetCombo(Vector3 pos, string score)
	{
		comboPos = pos;
		SetComboPos();

		SetComboNum(score);

		goUp = true;

		// Measured after SetComboPos, so it is the starting gap that ComboFadeOut treats as full
		// opacity.
		initDist = (destinationRect.position - comboTextRect.position).magnitude;
	}

	void SetComboPos(){
		Vector2 screenPosition = RectTransformUtility.WorldToScreenPoint(Camera.main, comboPos);

		comboTextRect.anchoredPosition =screenPosition - canvasRectT.sizeDelta/2f;
	}

	void SetComboNum(string score)
	{
		comboText.text = "+" + score;
	}

	void ComboGoUp()
	{
		comboTextRect.position = Vector3.Lerp(comboTextRect.position,destinationRect.position, Time.deltaTime*speed);
	}
	
	void ComboFadeOut()
	{
		Vector3 displacement =  destinationRect.position - comboTextRect.position;

		float distInPixels = displacement.magnitude;

		Color temp = comboText.color;
		// Alpha is 1 at the starting distance and falls linearly to 0 at 0.5 units. Values under
		// 0.025 snap to 0, since the lerp movement never quite arrives.
		temp.a = Mathf.Lerp(0f, 1f, Mathf.InverseLerp(0.5f, initDist, distInPixels));

		if (temp.a < 0.025)
		{
			temp.a = 0;
		}
      
		comboText.color = temp;
	}
}
