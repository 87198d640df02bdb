/*
 * Each time the object is enabled, waits delay seconds and then disables every listed component.
 */
using UnityEngine;
using System.Collections;

public class ComponentOffOnEnable : MonoBehaviour 
{
	public float delay;
	public Component[] comp;


	void OnEnable () 	
	{
		StartCoroutine(CompOff());
	}
	
	IEnumerator CompOff ()	
	{
		yield return new WaitForSeconds(delay);
		foreach (MonoBehaviour each in comp)	{   each.enabled = false;   }
	}
}
