using UnityEngine;

/// <summary>
/// Moves its object off the local position it had at Awake by a random offset of up to the given
/// amount; an amount of 0 puts it back at rest.
/// </summary>
public class ScreenShake : MonoBehaviour 
{
	Vector3 restPos;

	void Awake ()
	{
		restPos = transform.localPosition;
	}

	public void Shake (float amount)
	{
		transform.localPosition = restPos + Random.onUnitSphere * Random.Range(0f, amount);
	}
}
