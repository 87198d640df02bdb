/*
 * Tints the renderer's _TintColor from startColor to endColor with an eased blend. FadeColorTrue,
 * run as a coroutine, waits delay; then Fade zeroes the frame timer that LateUpdate reads and ends
 * fading two seconds later.
 */
using UnityEngine;
using System.Collections;
public class FaceObjColorFade : MonoBehaviour
{

    private Renderer rend;

    public Color startColor = Color.white;
    public Color endColor = Color.black;

    public float lerpSpeed = 1;
    private float deltaLerpSpeed = 1;

    public float delay;
    float currentTime;
    float deltaTimer;
	public bool fade;

    void Awake ()
    {
        rend = GetComponent<Renderer>();
    }

    void TimeStamp()
    {
        currentTime = Time.time;
        ResetTimer();
    }

    void LateUpdate ()
    {
        if (fade)
        {
			// SmoothStep eases the fraction: at 0.5 seconds the color is halfway, and from 1
			// second on it holds endColor.
			rend.material.SetColor ("_TintColor", Color.Lerp (startColor, endColor, Mathf.SmoothStep(0f, 1f, deltaTimer * deltaLerpSpeed)));
        }
        UpdateTimer();
    }
    
	public IEnumerator FadeColorTrue()
    {
		StopCoroutine ("Fade");
        yield return new WaitForSeconds(delay);
		StartCoroutine("Fade");
    }

    IEnumerator Fade()
    {
        fade = true;
        TimeStamp();
        // 1 / 1 + 1 gives 2 seconds: one to blend and one holding endColor.
        float offTime = 1 / (deltaLerpSpeed) + 1;
        yield return new WaitForSeconds(offTime);

		FadeFalse ();
    }

	public void FadeFalse()
    {
        fade = false;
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
