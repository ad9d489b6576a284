using UnityEngine;

/// <summary>
/// Disabled until something enables it; then lowers the sprite's alpha and destroys the object at 0.
/// </summary>
public class FadeAway : MonoBehaviour {

	public float fadeSpeed;
	private SpriteRenderer sprite;

	void Start () {
		sprite = GetComponent<SpriteRenderer>();
	}

	void Update () {
		Color col = sprite.color;
		col.a -= fadeSpeed * Time.deltaTime;
		sprite.color = col;

		if (col.a <= 0)
		{
			Destroy(gameObject);
		}
	}
}
