/*
 * Fades a material's "_Color" from startColor to endColor after a delay. LerpColorOn cancels any
 * pending fade and starts a coroutine. The coroutine waits delay seconds, sets fade and zeroes the
 * timer. From then on, Update writes the lerped color every frame while the timer keeps growing.
 */
using UnityEngine;
using System.Collections;

public class AlbedoLerpColor : MonoBehaviour 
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
        // Writes startColor so the material shows it before any fade begins.
        material.SetColor("_Color", startColor);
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
