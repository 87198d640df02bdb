/*
 * Turns the SphereCollider on this GameObject on or off, using the reference cached in Awake.
 */
using UnityEngine;

public class ColSphereOff : MonoBehaviour 
{
	SphereCollider col;

	void Awake ()	
	{
		col = GetComponent<SphereCollider>();
	}

	public void ColOn ()	
	{
		col.enabled = true;
	}

	public void ColOff ()	
	{
		col.enabled = false; 
	}
}
