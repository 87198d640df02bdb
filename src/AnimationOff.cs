/*
 * Disables the referenced legacy Animation component when AnimOff is called.
 */
using UnityEngine;

public class AnimationOff : MonoBehaviour
{
    public Animation anim;

    public void AnimOff()
    {
        anim.enabled = false;
    }
}
