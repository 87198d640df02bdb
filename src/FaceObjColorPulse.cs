/*
 * Pulses the renderer's _TintColor by sampling grad back and forth. Start calls ColorPulseOn,
 * which restarts Pulse so delay counts anew. After the delay, fading runs on a zeroed timer until
 * ColorPulseOff.
 */
using UnityEngine;
using System.Collections;

public class FaceObjColorPulse : MonoBehaviour
{

    Renderer rend;

    public float lerpSpeed = 1;

    float deltaLerpSpeed = 1;

    public Gradient grad;

    public float delay;

    public float pingPongLength = 1;

    bool fade;

    float currentTime;
    float deltaTimer;
    
    void Awake()
    {
        rend = transform.GetComponent<Renderer>();
    }

    private void Start()
    {
        ColorPulseOn();
    }

    void LateUpdate()
    {
        if (fade)
        {
            // PingPong bounces the elapsed time between 0 and pingPongLength: with length 1, 1.5
            // seconds samples the gradient at 0.5.
            rend.material.SetColor("_TintColor", grad.Evaluate(Mathf.PingPong(deltaTimer * deltaLerpSpeed, pingPongLength)));
        }
        UpdateTimer();
    }

    public void ColorPulseOn()
    {
        StopCoroutine("Pulse");
        StartCoroutine("Pulse");

    }

    IEnumerator Pulse()
    {
        yield return new WaitForSeconds(delay);
        fade = true;
        currentTime = Time.time;
        ResetTimer();
    }

    public void ColorPulseOff()
    {
        StopCoroutine("Pulse");
        // With fading off, LateUpdate stops setting the color, so the last pulsed color stays.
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
