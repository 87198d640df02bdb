/*
 * Scrubs every clip of a legacy Animation by a dragged object's local x or y, mapping min..max to
 * normalized time. Awake freezes the clips at time 0. AnimToFinish jumps them to the end and sets
 * win, which blocks later drags.
 */
using UnityEngine;

public class AnimDrag : MonoBehaviour 
{
	public Animation anim;
	public bool x;
	public bool y;
	public float min;
	public float max;
    public float clampMin;
    public float clampMax;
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
					// Example: min 0, max 2, pos 0.5 gives 0.25, which is then clamped to
					// clampMin..clampMax. When x and y are both set, only x is used.
					float animTime = Mathf.Clamp(((pos - min) / (max - min)), clampMin, clampMax);
					foreach (AnimationState state in anim)	{   state.normalizedTime = animTime;   }
				}

				else if (y)
				{
					float pos = obj.transform.localPosition.y;
					float animTime = Mathf.Clamp(((pos - min) / (max - min)), clampMin, clampMax);
					foreach (AnimationState state in anim)	{   state.normalizedTime = animTime;   }
				}
			}
		}
	}

	public void AnimToFinish ()	
	{
		win = true;
		foreach (AnimationState state in anim)	{   state.normalizedTime = 1;   }
	}
}
