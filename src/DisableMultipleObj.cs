/*
 * DisableObject waits waitTime seconds, then deactivates each non-null object in obj.
 * CancelDisable stops every coroutine here, which drops any pending deactivation.
 */
using UnityEngine;
using System.Collections;

public class DisableMultipleObj : MonoBehaviour 
{
	public GameObject[] obj;
	public float waitTime;

	public IEnumerator DisableObj ()	
	{
		yield return new WaitForSeconds(waitTime);
		for (int i = 0; i < obj.Length; i++)	
		{
			if (obj[i] != null)	{   obj[i].SetActive(false);   }
		}
	}

	public void DisableObject ()	
	{
		StartCoroutine(DisableObj());
	}

	public void CancelDisable ()	
	{
		StopAllCoroutines();
	}
}
