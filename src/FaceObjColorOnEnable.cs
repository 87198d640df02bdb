/*
 * Each time the object is enabled, waits delay and then fades the renderer's _TintColor from
 * startColor to endColor. The fade follows a frame timer that Fade zeroes and LateUpdate advances.
 * CancelFade halts any pending or running fade by stopping every coroutine on this component.
 */
using UnityEngine;
using System.Collections;

public class FaceObjColorOnEnable : MonoBehaviour
{

    private Renderer rend;

    public float delay;

    public Color startColor = Color.white;
    public Color endColor = Color.black;

    public float lerpSpeed = 1;
    public float deltaLerpSpeed = 1;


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
            rend.material.SetColor("_TintColor", Color.Lerp(startColor, endColor, deltaTimer * deltaLerpSpeed));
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

    public IEnumerator Fade()
    {
        fade = true;
        TimeStamp();
        // With deltaLerpSpeed 0.5 the blend takes 2 seconds and fading ends at 3. A value of 0
        // gives an infinite wait.
        float offTime = 1 / (deltaLerpSpeed) + 1;
        yield return new WaitForSeconds(offTime);
        FadeFalse();
    }

    void FadeFalse()
    {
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
