/*
 * CompOn waits delay seconds in a coroutine, then enables every listed component. Each call starts
 * its own wait.
 */
using UnityEngine;
using System.Collections;

public class ComponentOn : MonoBehaviour 
{
	public float delay;
	public Component[] comp;


	public void CompOn ()	
	{
		StartCoroutine(On());
	}

	IEnumerator On ()	
	{
		yield return new WaitForSeconds(delay);
		foreach (MonoBehaviour each in comp)	{   each.enabled = true;   }
	}
}
