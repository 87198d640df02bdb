/*
 * Turns this GameObject's BoxCollider on or off through ColOn and ColOff, using the reference
 * cached in Awake.
 */
using UnityEngine;

public class ColliderOnOff : MonoBehaviour 
{
	BoxCollider boxCollider;

	void Awake ()	
	{
		boxCollider = GetComponent<BoxCollider>();
	}

	public void ColOn ()	
	{
		boxCollider.enabled = true;
	}

	public void ColOff ()	
	{
		boxCollider.enabled = false; 
	}
}
