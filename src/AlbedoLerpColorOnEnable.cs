/*
 * Fades a material's "_Color" from startColor to endColor, starting again each time the component
 * is enabled. A coroutine waits delay seconds, then sets fade and zeroes the timer. Update then
 * lerps by timer times deltaLerpSpeed.
 */
using UnityEngine;
using System.Collections;

public class AlbedoLerpColorOnEnable : MonoBehaviour 
{	
    public float delay;
    public float deltaLerpSpeed = 1;
    public Material material;
    public Color startColor;
    public Color endColor;
	float deltaTimer;
    bool fade = false;

	void Awake ()	
	{
        material.SetColor("_Color", startColor);
	}

    void OnEnable()
    {
        // Each enable restarts the fade. The CancelFade call inside LerpColorOn stops a wait that
        // is still pending first.
        LerpColorOn();
    }

    void Update()
    {
        if (fade)
            material.SetColor("_Color", Color.Lerp(startColor, endColor, deltaTimer * deltaLerpSpeed));

        UpdateTimer();
    }

    void TimeStamp()
    {
        ResetTimer();
    }

    void UpdateTimer()
    {
        deltaTimer += Time.deltaTime;
    } 

    void ResetTimer()
    {
        deltaTimer = 0;
    }

	public void CancelFade()
	{
		StopAllCoroutines();
		fade = false;
	}

    public void LerpColorOn()
    {
        CancelFade();
        StartCoroutine(LerpColor());
    }

    IEnumerator LerpColor()
    {
        yield return new WaitForSeconds(delay);
        fade = true;
        TimeStamp();
    }

    IEnumerator LerpOff()
    {
        float offTime = ((1 / deltaLerpSpeed) + 1);
        yield return new WaitForSeconds(offTime);
        fade = false;
    }
}
