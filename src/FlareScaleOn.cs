using UnityEngine;

/// <summary>
/// Keeps its object at zero scale until StartFlare, then grows it to the scale it had in the scene
/// over scaleTime seconds.
/// </summary>
public class FlareScaleOn : MonoBehaviour 
{
	public float scaleTime = 1f;
	Vector3 endScale;
	float deltaTimer;
	bool scale;

	void Awake ()
	{
		endScale = transform.localScale;
		transform.localScale = Vector3.zero;
	}

	public void StartFlare ()
	{
		deltaTimer = 0;
		scale = true;
	}

	void Update ()
	{
		if (scale) {
			deltaTimer += Time.deltaTime;
			transform.localScale = endScale * Mathf.Lerp(0f, 1f, deltaTimer / scaleTime);
		}
	}
}
