/*
 * Turns a horizontal swipe direction into the "forward" or "back" Animator trigger. The mapping is
 * swapped while the camera rotation component reports it is reversed.
 */
using UnityEngine;

public class AnimTriggerSwipe : MonoBehaviour 
{
    public Animator anim;
    public CamRotationYInertia camRotationYInertia;
    bool isReversed;


    public void RunTrigger(Vector2 dir)
	{
        // Read fresh on every swipe, so a change of direction applies immediately.
        isReversed = camRotationYInertia.isReversed;
        if (isReversed)
        {
            if (dir.x > 0)
                anim.SetTrigger("back");
            else
                anim.SetTrigger("forward");
        }
        else
        {
            if (dir.x > 0)
                anim.SetTrigger("forward");
            else
                anim.SetTrigger("back");
        }

	}
}
