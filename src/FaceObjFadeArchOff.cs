/*
 * Waits delay, then drives the renderer's _TintColor from startColor toward endColor at lerpSpeed
 * per second of elapsed time. After offTime seconds it leaves the last color in place.
 */
using UnityEngine;
using System.Collections;

public class FaceObjFadeArchOff : MonoBehaviour
{

    private Renderer rend;

    public Color startColor = Color.white;
    public Color endColor = Color.white;

    public float lerpSpeed = 1;

    public float offTime;
    public float delay;
    float currentTime;

    public bool fade;

    void Awake()
    {
        rend = GetComponent<Renderer>();
    }

    void TimeStamp()
    {
        currentTime = Time.time;
    }

    void LateUpdate()
    {
        if (fade)
        {
            // With lerpSpeed 2, a quarter second after the stamp gives a fraction of 0.5, and the
            // blend completes at half a second.
            rend.material.SetColor("_TintColor", Color.Lerp(startColor, endColor, (Time.time - currentTime) * lerpSpeed));
        }
    }

    public void FadeArchOff()
    {
        StartCoroutine("FadeOffArchOn");
    }

    IEnumerator FadeOffArchOn()
    {
        yield return new WaitForSeconds(delay);
        fade = true;
        TimeStamp();
        yield return new WaitForSeconds(offTime);

        FadeFalse();
    }

    public void FadeFalse()
    {
        fade = false;
    }
}
