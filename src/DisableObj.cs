/*
 * Coroutine that deactivates this GameObject after waitTime seconds once a caller starts it.
 */
using UnityEngine;
using System.Collections;

public class DisableObj : MonoBehaviour 
{
	public float waitTime;

	public IEnumerator DisableObject ()	
	{
		yield return new WaitForSeconds(waitTime);
		gameObject.SetActive(false);
	}
}
