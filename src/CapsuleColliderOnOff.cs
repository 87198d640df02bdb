/*
 * Enables or disables every capsule collider in cap together. An empty array does nothing.
 */
using UnityEngine;

public class CapsuleColliderOnOff : MonoBehaviour 
{

	public CapsuleCollider[] cap;


	public void ColOn ()	
	{
		for (int i = 0; i < cap.Length; i++)	{   cap[i].enabled = true;   }
	}

	public void ColOff ()	
	{
		for (int i = 0; i < cap.Length; i++)	{   cap[i].enabled = false;   }
	}
}
