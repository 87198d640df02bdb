/*
 * Enable starts a coroutine, by name, that activates every object in obj after delayTime seconds.
 * Each call starts its own wait.
 */
using UnityEngine;
using System.Collections;

public class EnableObjDelay : MonoBehaviour 
{
	public float delayTime;
	public GameObject[] obj;
	
	public void Enable ()	
	{
		StartCoroutine("EnableObj");
	}

	public IEnumerator EnableObj ()	
	{
		yield return new WaitForSeconds(delayTime);
		for (int i = 0; i < obj.Length; i++)	{   obj[i].SetActive(true);   }
	}
}
