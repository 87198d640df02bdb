/*
 * Each time the object is enabled, FadeOn waits 0.001 s, zeroes a frame counter and turns fade on.
 * LateUpdate then moves both line ends from startColor toward endColor over one second. CancelFade
 * stops a pending FadeOn and clears fade, which leaves the line at its last color.
 */
using UnityEngine;
using System.Collections;

public class LineColorOnEnable : MonoBehaviour {

	LineRenderer lineRenderer;
	float currentTime;
	float deltaTimer;
	public bool fade;
	public Color startColor = Color.white; //Start color
	public Color endColor = Color.black; //Finish Color
	public float lerpSpeed = 1.0f;
	float deltaLerpSpeed = 1.0f;
	public float fadeTrueOffTime = 1.0f;
	Coroutine fadeRoutine;

	void OnEnable() {
		// Keeping the handle lets CancelFade stop this routine alone.
		fadeRoutine = StartCoroutine(FadeOn());
	}
	//gets the current time
	void TimeStamp() {
		currentTime = Time.time;
		ResetTimer();
	}	

	void LateUpdate () {
		if (fade == true) {
			lineRenderer = GetComponent<LineRenderer>();
			lineRenderer.SetColors(Color.Lerp(startColor, endColor, deltaTimer * deltaLerpSpeed), Color.Lerp(startColor, endColor, deltaTimer * deltaLerpSpeed));
		}
		UpdateTimer();
	}
	
	public IEnumerator FadeOn() {
		yield return new WaitForSeconds(0.001f);
		TimeStamp();
		fade = true;
	}
	
	void UpdateTimer() {
		deltaTimer += Time.deltaTime;
	}
	
	void ResetTimer() {
		deltaTimer = 0;
	}
	
	public void CancelFade() {
		if (fadeRoutine != null) {
			StopCoroutine(fadeRoutine);
		}
		// fade is cleared even when FadeOn has already finished, which stops LateUpdate from
		// setting further colors.
		fade = false;
	}
}
