/*
 * Turns this GameObject's MeshCollider, found once in Awake, on or off.
 */
using UnityEngine;

public class ColMeshOnOff : MonoBehaviour 
{
	MeshCollider col;

	void Awake ()	
	{
		col = GetComponent<MeshCollider>();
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
