using UnityEngine;

/// <summary>
/// Fires the trigger on its object's Animator, so each call moves the animation to its next state.
/// </summary>
public class RunAnimation : MonoBehaviour 
{
	public string trigger = "run";
	Animator anim;

	void Awake ()
	{
		anim = GetComponent<Animator>();
	}

	public void RunAnim ()
	{
		anim.SetTrigger(trigger);
	}
}
