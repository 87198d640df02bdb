using UnityEngine;
using System.Collections;

/// <summary>
/// Blends the sprite's color from startColor to endColor after a delay; the start is set on a call
/// to LerpColorOn.
/// </summary>
public class SpriteColorLerp : MonoBehaviour 
{	
	public float delay;
	public float deltaLerpSpeed = 1;
	public Color startColor;
	public Color endColor;
	SpriteRenderer sprite;
	float deltaTimer;
	bool fade = false;

	void Awake ()	
	{
		sprite = GetComponent<SpriteRenderer>();
		sprite.color = startColor;
	}

	void Update()
	{
		if (fade)
			sprite.color = Color.Lerp(startColor, endColor, deltaTimer * deltaLerpSpeed);

		UpdateTimer();
	}

	void UpdateTimer()
	{
		deltaTimer += Time.deltaTime;
	}

	void ResetTimer()
	{
		deltaTimer = 0;
	}

	public void CancelFade()
	{
		StopAllCoroutines();
		fade = false;
	}

	public void LerpColorOn()
	{
		// Stopping first keeps an earlier delayed start from resetting the timer partway through a
		// new fade.
		CancelFade();
		StartCoroutine(LerpColor());
	}

	IEnumerator LerpColor()
	{
		yield return new WaitForSeconds(delay);
		fade = true;
		ResetTimer();
	}
}
