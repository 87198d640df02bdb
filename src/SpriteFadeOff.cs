using UnityEngine;
using System.Collections;

/// <summary>
/// Once FadeTrue is called, waits delay seconds and then blends the sprite's color from startColor
/// to endColor, holding endColor afterwards.
/// </summary>
public class SpriteFadeOff : MonoBehaviour {

	SpriteRenderer sprite;
	public float delay;
	float deltaTimer;
	public bool fade;
	public Color startColor = Color.white;
	public Color endColor = new Color(1f, 1f, 1f, 0f);
	public float deltaLerpSpeed = 1.0f;

	void Awake() {
		sprite = GetComponent<SpriteRenderer>();
	}

	void LateUpdate () {
		if (fade == true) {
			sprite.color = Color.Lerp(startColor, endColor, deltaTimer * deltaLerpSpeed);
		}
		UpdateTimer();
	}

	IEnumerator FadeOn() {
		yield return new WaitForSeconds(delay);
		ResetTimer();
		fade = true;
	}

	public void FadeTrue() {
		StartCoroutine(FadeOn());
	}

	public void CancelFade() {
		StopAllCoroutines();
		fade = false;
	}

	void UpdateTimer() {
		deltaTimer += Time.deltaTime;
	}

	void ResetTimer() {
		deltaTimer = 0;
	}
}
