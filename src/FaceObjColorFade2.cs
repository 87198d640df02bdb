/*
 * Blends the renderer's _TintColor linearly from startColor to endColor. FadeColorTrue2, run as a
 * coroutine by a caller, restarts the cycle: after delay, Fade zeroes the timer that LateUpdate
 * advances and switches fading off two seconds later.
 */
using UnityEngine;
using System.Collections;
public class FaceObjColorFade2 : MonoBehaviour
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


    void Awake()
    {
        rend = GetComponent<Renderer>();
    }

    void TimeStamp()
    {
        currentTime = Time.time;
        ResetTimer();
    }

    void LateUpdate()
    {
        if (fade)
        {
            // Color.Lerp clamps the fraction, so with deltaLerpSpeed 1 the color reaches endColor
            // at 1 second and holds it.
            rend.material.SetColor("_TintColor", Color.Lerp(startColor, endColor, deltaTimer * deltaLerpSpeed));
        }
        // The timer advances after the color is set, so the first faded frame shows startColor.
        UpdateTimer();
    }

    public IEnumerator FadeColorTrue2()
    {
        StopCoroutine("Fade");
        yield return new WaitForSeconds(delay);
        StartCoroutine("Fade");
    }

    IEnumerator Fade()
    {
        StopCoroutine(Fade());
        fade = true;
        TimeStamp();
        float offTime = 1 / (deltaLerpSpeed) + 1;
        yield return new WaitForSeconds(offTime);

        FadeFalse();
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
