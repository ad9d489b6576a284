/*
 * Places a UI indicator over a world point and starts its fade animation. It then glides the
 * indicator toward the ammo bar each frame until Stop clears the flag and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BranchIndicatorScript : MonoBehaviour {

	public  RectTransform canvasRectT;
	public RectTransform indicatorRect;
	public Image indicator;
	public RectTransform ammoBarRect;

	Vector3 indicatorPos;

	Animator animator;

	bool goToAmmoBar;
	public float speed;

	void Awake()
	{
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (goToAmmoBar)
		{
			Go();
		}
		
	}

	void Go()
	{
		// Covers a fraction deltaTime*speed of the remaining gap each frame, so the motion eases
		// out and never exactly arrives. At speed 5 and 60 fps, that is about 8% of the gap per
		// frame.
		indicatorRect.position = Vector3.Lerp(indicatorRect.position,ammoBarRect.position, Time.deltaTime * speed);
	}

	void SetIndicatorPos(){
		Vector2 screenPosition = RectTransformUtility.WorldToScreenPoint(Camera.main, indicatorPos);

		indicatorRect.anchoredPosition =screenPosition - canvasRectT.sizeDelta/2f;
	}

	void IndicatorFadeOut()
	{
		animator.SetInteger("state",1);
	}

	public void SetIndicator(Vector3 pos){
		
		gameObject.SetActive(true);

		indicatorPos = pos;
		
		SetIndicatorPos();

		IndicatorFadeOut();

		goToAmmoBar = true;
	}

	void Stop()
	{
		animator.SetInteger("state",0);
		
		goToAmmoBar = false;

		gameObject.SetActive(false);
	}
}
