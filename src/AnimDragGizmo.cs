/*
 * Scrubs the clips of a legacy Animation from a dragged object's local x or y. The range is taken
 * from the local positions of the min and max marker transforms. Awake freezes the clips at speed
 * 0 and time 0, so only MoveAnim moves them. AnimToFinish sets time 1 and win, and after that
 * MoveAnim ignores further drags.
 */
using UnityEngine;

public class AnimDragGizmo : MonoBehaviour 
{
    [SerializeField]
    string description = "Needs Picked Object from EasyTouch";
    public Animation anim;
    public bool x;
    public bool y;
    public Transform min;
    public Transform max;
    public float animMin;
    public float animMax;
    bool win;


	void Awake ()	
	{
		foreach (AnimationState state in anim)
        {
            state.speed = 0;
            state.normalizedTime = 0;
        }
	}
	
	public void MoveAnim (GameObject obj)	
	{
		if (!win)
		{
			if (obj != null)
			{
				if (x)
				{
					float pos = obj.transform.localPosition.x;
                    // Example: min marker at x 1, max at x 3, object at 2.5 gives 0.75, which is
                    // then clamped to animMin..animMax.
                    float animTime = Mathf.Clamp((pos - min.localPosition.x) / (max.localPosition.x - min.localPosition.x), animMin, animMax);
                    anim.enabled = true;
					foreach (AnimationState state in anim)	{   state.normalizedTime = animTime;   }
				}

				else if (y)
				{
					float pos = obj.transform.localPosition.y;
                    float animTime = Mathf.Clamp((pos - min.localPosition.y) / (max.localPosition.y - min.localPosition.y), animMin, animMax);
					foreach (AnimationState state in anim)	{   state.normalizedTime = animTime;   }
				}
			}
		}
	}

    public void AnimToFinish()
    {
        win = true;
        foreach (AnimationState state in anim) { state.normalizedTime = 1; }
    }
}
