/*
 * Fires the Animator trigger named animName whenever SetTrigger is called.
 */
using UnityEngine;

public class AnimSetTrigger : MonoBehaviour 
{
	public string animName;
	public Animator anim;

	public void SetTrigger ()	
	{
		anim.SetTrigger(animName);
	}

}
