/*
 * Disables every listed component, each taken as a MonoBehaviour by the foreach.
 */
using UnityEngine;

public class ComponentOff : MonoBehaviour 
{
	public Component[] comp;

	public void CompOff ()	
	{
		foreach (MonoBehaviour each in comp)	{   each.enabled = false;   }
	}
}
