using UnityEngine;
using System.Collections;

/// <summary>
/// Grows its object from zero to the scale it had in the scene over scaleTime seconds.
/// </summary>
public class FlareScaleOn : MonoBehaviour 
{
	public float scaleTime = 1f;
	Vector3 endScale;

	void Awake ()
	{
		endScale = transform.localScale;
	}

	public void StartFlare ()
	{
		StopAllCoroutines();
		StartCoroutine(ScaleOn());
	}

	IEnumerator ScaleOn ()
	{
		float t = 0f;
		while (t < scaleTime)
		{
			transform.localScale = endScale * Mathf.Lerp(0f, 1f, t / scaleTime);
			yield return null;
			t += Time.deltaTime;
		}
		transform.localScale = endScale;
	}
}
