using UnityEngine;
using System.Collections;

/// <summary>
/// On every enable, waits delay seconds and then blends the sprite's color from startColor to
/// endColor.
/// </summary>
public class SpriteFadeOnEnable : MonoBehaviour
{
	private SpriteRenderer sprite;

	public float delay;

	public Color startColor = Color.white;
	public Color endColor = Color.black;

	public float deltaLerpSpeed = 1;

	float deltaTimer;
	public bool fade;

	void Awake()
	{
		sprite = GetComponent<SpriteRenderer>();
	}

	void LateUpdate()
	{
		if (fade)
		{
			// Lerp clamps to 0–1. With deltaLerpSpeed 1, endColor is reached one second after
			// the fade starts.
			sprite.color = Color.Lerp(startColor, endColor, deltaTimer * deltaLerpSpeed);
		}
		UpdateTimer();
	}

	IEnumerator FadeOnEnable()
	{
		yield return new WaitForSeconds(delay);
		StartCoroutine(Fade());
	}

	public void CancelFade()
	{
		StopAllCoroutines();
		fade = false;
	}

	IEnumerator Fade()
	{
		fade = true;
		ResetTimer();
		// Updates run one second past the blend's end.
		float offTime = 1 / (deltaLerpSpeed) + 1;
		yield return new WaitForSeconds(offTime);
		fade = false;
	}

	void OnEnable()
	{
		StartCoroutine(FadeOnEnable());
	}

	void UpdateTimer()
	{
		deltaTimer += Time.deltaTime;
	}

	void ResetTimer()
	{
		deltaTimer = 0;
	}
}
