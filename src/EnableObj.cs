/*
 * Activates every non-null GameObject in obj when Enable is called.
 */
using UnityEngine;

public class EnableObj : MonoBehaviour 
{
	public GameObject[] obj;

	public void Enable ()	
	{
		for (int i = 0; i < obj.Length; i++)
		{
			if (obj[i] != null)
				obj[i].SetActive(true);
		}
	}
}
