/*
 * Every time this object is enabled, it deactivates itself again after waitTime seconds.
 */
using UnityEngine;
using System.Collections;

public class DisableOnEnable : MonoBehaviour 
{
	public float waitTime;

	public IEnumerator DisableObject ()	
	{
		yield return new WaitForSeconds(waitTime);
		gameObject.SetActive(false);
	}

	void OnEnable ()	
	{
		StartCoroutine("DisableObject");
	}
}
