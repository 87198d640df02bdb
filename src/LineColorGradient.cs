/*
 * FadeTrue waits delay seconds, then zeroes a frame counter and turns fade on, after which
 * LateUpdate colors both line ends from the gradient. Enabling the object cancels any fade and
 * returns to the idle state.
 */
using UnityEngine;
using System.Collections;

public class LineColorGradient : MonoBehaviour {

	LineRenderer lineRenderer;
	public float delay;
	public Gradient grad;
	
	float currentTime;
	float deltaTimer;
	public bool fade;
	public float lerpSpeed = 1.0f;
	float deltaLerpSpeed = 1.0f;
	public float fadeTrueOffTime = 1.0f;

	void OnEnable() {
		// Each enable stops a pending Fade, clears fade and zeroes the timer. The line keeps its
		// current colors until FadeTrue is called again.
		CancelFade();
	}
	//gets the current time
	void TimeStamp() {
		currentTime = Time.time;
		ResetTimer();
	}	

	void LateUpdate () {
		if (fade == true) {
			lineRenderer = GetComponent<LineRenderer>();
			// The gradient is sampled at the seconds since fading began, so its last key is
			// reached at 1 s. Both ends get the same color.
			lineRenderer.SetColors(grad.Evaluate(deltaTimer * deltaLerpSpeed), grad.Evaluate(deltaTimer * deltaLerpSpeed));
		}
		UpdateTimer();
	}
	
	IEnumerator Fade() {
		yield return new WaitForSeconds(delay);
		TimeStamp();
		fade = true;
	}
	
	public void FadeTrue() {
		StartCoroutine(Fade());
	}
	
	void UpdateTimer() {
		deltaTimer += Time.deltaTime;
	}
	
	void ResetTimer() {
		deltaTimer = 0;
	}
	
	void CancelFade() {
		StopAllCoroutines();
		fade = false;
		ResetTimer();
	}	
}
