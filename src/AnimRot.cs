/*
 * Scrubs the clips of a legacy Animation by how far rotObj has turned from a base rotation. Start
 * captures that rotation once from baseRotObj. MoveAnim maps the angle, over the degree range
 * min..max, to normalized time.
 */
using UnityEngine;

public class AnimRot : MonoBehaviour 
{
	public Animation anim;
    public float min;
    public float max;
    public float animMin;
    public float animMax;
    public Transform baseRotObj;
    public Transform rotObj;
    Quaternion baseRotation;

	void Awake ()	
	{
		foreach (AnimationState state in anim)
		{
			state.speed = 0;
			state.normalizedTime = 0;
		}
	}

    void Start()
    {
        baseRotation = baseRotObj.localRotation;
    }

    public void MoveAnim(GameObject obj)
    {
        if (obj != null)
        {           
            // Quaternion.Angle is unsigned (0..180°), so turning either way advances the clip.
            // Example: min 0, max 90, angle 45 gives 0.5.
            float angle = Quaternion.Angle(rotObj.transform.localRotation, baseRotation);            
            float animTime = Mathf.Clamp((angle - min) / (max - min), animMin, animMax);            
            foreach (AnimationState state in anim)
            {
                state.normalizedTime = animTime;
                Debug.Log(animTime);
            }
        }
    }

    public void AnimToFinish ()	
	{
		foreach (AnimationState state in anim)	{   state.normalizedTime = 1;   }
	}
}
