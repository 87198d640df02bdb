/*
 * Fades this object's Image from startColor to endColor after a realtime delay: FadeColorTrue
 * restarts the wait, Fade sets the flag and zeroes the shared timer, and LateUpdate recolours
 * while the flag holds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MenuImageFadeEnable : MonoBehaviour
{
    Image image;

    public float delay;

    private float currentTime;

    public Color startColor = Color.white;
    public Color endColor = Color.black;
    public float deltaLerpSpeed = 1f;
    private float deltaTimer;
    public bool fade;

    void Awake()
    {
        image = GetComponent<Image>();
    }

    void TimeStamp()
    {
        ResetTimer();
    }

    void LateUpdate()
    {
        if (fade == true)
        {
            // SmoothStep clamps, so the colour holds at endColor once deltaTimer times
            // deltaLerpSpeed passes 1.
            image.color = Color.Lerp(startColor, endColor, Mathf.SmoothStep(0, 1, (deltaTimer * deltaLerpSpeed)));
        }
        UpdateTimer();
    }

    public IEnumerator FadeColor()
    {
        yield return new WaitForSecondsRealtime(delay);
        StartCoroutine(Fade());
    }

    public void FadeColorTrue()
    {
        // Stopping first makes a repeated call restart the delay.
        StopAllCoroutines();
        StartCoroutine(FadeColor());

    }

    IEnumerator Fade()
    {
        fade = true;
        TimeStamp();
        // With speed 2 the ramp ends after 0.5 s and the flag clears at 1.5 s.
        float offTime = (1 / deltaLerpSpeed) + 1;
        yield return new WaitForSecondsRealtime(offTime);
        FadeFalse();
    }

    public void FadeFalse()
    {
        fade = false;
    }

    void UpdateTimer()
    {
        // Unscaled time, as the waits use, so the fade advances even when timeScale is zero.
        deltaTimer += Time.unscaledDeltaTime;
    }

    void ResetTimer()
    {
        deltaTimer = 0;
    }
}
