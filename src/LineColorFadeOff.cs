/*
 * FadeTrue waits delay seconds, zeroes a frame-time counter and turns fade on for good. From then
 * on, LateUpdate sets both line ends from startColor toward endColor as the counter grows.
 */
using UnityEngine;
using System.Collections;

public class LineColorFadeOff : MonoBehaviour {

	LineRenderer lineRenderer;
	public float delay;
	float currentTime;
	float deltaTimer;
	public bool fade;
	public Color startColor = Color.white; //Start color
	public Color endColor = Color.white; //Finish Color
	public float lerpSpeed = 1.0f;
	float deltaLerpSpeed = 1.0f;
	public float fadeTrueOffTime = 1.0f;
	
	//gets the current time
	void TimeStamp() {
		currentTime = Time.time;
		ResetTimer();
	}	

	void LateUpdate () {
		if (fade == true) {
			lineRenderer = GetComponent<LineRenderer>();
			// deltaLerpSpeed stays 1, so endColor is reached one second after fading starts. After
			// that, Color.Lerp clamps t.
			lineRenderer.SetColors(Color.Lerp(startColor, endColor, deltaTimer * deltaLerpSpeed), Color.Lerp(startColor, endColor, deltaTimer * deltaLerpSpeed));
		}
		// The counter grows every frame whether or not fade is on, so the reset in TimeStamp is
		// what makes t start at zero.
		UpdateTimer();
	}
	
	IEnumerator FadeOn() {
		yield return new WaitForSeconds(delay);
		TimeStamp();
		fade = true;
	}
	
	public void FadeTrue() {
		StartCoroutine(FadeOn());
	}
	
	void UpdateTimer() {
		deltaTimer += Time.deltaTime;
	}
	
	void ResetTimer() {
		deltaTimer = 0;
	}
}
