/*
 * Each frame, cycles the material's emission color through the gradient, brightened by a cosine
 * pulse, and then adds the frame time to the timer.
 */
using UnityEngine;

public class ColorHueShifterPulse : MonoBehaviour {

	private Renderer rend;
	public Gradient grad;
	private float deltaTimer=0;

	public float speed = 1;
	public float saturation=1;
	public float brightness=1;
	public float frequency = 1f;
	public float amplitude = 1f;
	


	// Use this for initialization
	void Start () {
	
		rend=GetComponent<Renderer>();
		

	}
	
	// Update is called once per frame
	void Update () {
		
		
		// Cosine keeps the intensity factor within amplitude to 3×amplitude, never zero for
		// positive amplitude.
		var HDR = (2 + Mathf.Cos(deltaTimer*frequency)) * amplitude;
		// The gradient loops every 1/speed seconds; speed 2 restarts it twice per second.
		rend.material.SetColor("_EmissionColor", HDR*grad.Evaluate(Mathf.Repeat(deltaTimer * speed, 1f)));
		
		
	
		UpdateTimer();
		
	
	}

	void UpdateTimer(){
	
		deltaTimer += Time.deltaTime;
	}
}
