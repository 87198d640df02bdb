/*
 * Pulses a material's emission each frame by scaling emissionColor with (2 + cos(time ×
 * frequency)) × amplitude.
 */
using UnityEngine;

public class EmissionPulse : MonoBehaviour 
{	
    public float frequency = 1f;
    public float amplitude = 1f;
    public float baseMult = 0.75f;
    public Material material;
    public Color emissionColor;
	float deltaTimer;

	void Awake ()	
	{
		material.SetColor("_EmissionColor", emissionColor);
	}

    void Update()
    {
        // With amplitude 1 the multiplier swings between 1 and 3, repeating every 2π/frequency
        // seconds.
        float cosVal = (2 + Mathf.Cos(deltaTimer * frequency)) * amplitude;
        material.SetColor("_EmissionColor", emissionColor * cosVal);
        UpdateTimer();
    }

    void UpdateTimer()
    {
        deltaTimer += Time.deltaTime;
    } 
}
