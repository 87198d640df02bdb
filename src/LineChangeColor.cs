/*
 * ChangeColor caches the LineRenderer and starts FadeOn. After delay seconds, FadeOn stamps the
 * time and lets LateUpdate fade both line ends from startColor toward endColor for fadeTrueOffTime
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class LineChangeColor : MonoBehaviour {

	LineRenderer lineRenderer;
	public float delay;
	float currentTime;
	public bool fade;
	public Color startColor = Color.white; //Start color
	public Color endColor = Color.white; //Finish Color
	public float lerpSpeed = 1.0f;
	public float fadeTrueOffTime = 1.0f;

	//gets the current time
	void TimeStamp() {
		currentTime = Time.time;
	}	

	void LateUpdate () {
		if (fade == true) {
			// t is the seconds since the stamp times lerpSpeed, and Color.Lerp clamps it at 1.
			// With lerpSpeed 2, endColor is reached after 0.5 s. When fade goes off, the last
			// color stays.
			lineRenderer.SetColors(Color.Lerp(startColor, endColor, (Time.time - currentTime) * lerpSpeed), Color.Lerp(startColor, endColor, (Time.time - currentTime) * lerpSpeed));
		}
	}
	
	IEnumerator FadeOn() {
		yield return new WaitForSeconds(delay);
		TimeStamp();
		fade = true;
		yield return new WaitForSeconds(fadeTrueOffTime);
		fade = false;
	}
	
	public void ChangeColor() {
		lineRenderer = GetComponent<LineRenderer>();
		StartCoroutine("FadeOn");
	}
}
