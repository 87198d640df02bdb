/*
 * On every render call, maps rotObj's angle from a base rotation captured in Start onto the clips'
 * normalized time. The angle range comes from the min and max marker transforms' own rotations
 * rather than fixed numbers.
 */
using UnityEngine;

public class AnimRotUpdate : MonoBehaviour 
{
	public Animation anim;

    public Transform min;
    public Transform max;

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

    public void MoveAnim()
    {      
        float setAngle = Quaternion.Angle(rotObj.transform.localRotation, baseRotation);
        float minAngle = Quaternion.Angle(min.localRotation, baseRotation);
        float maxAngle = Quaternion.Angle(max.localRotation, baseRotation);
        // Example: minAngle 10, maxAngle 70, setAngle 40 gives 0.5, then clamped to
        // animMin..animMax.
        float animTime = Mathf.Clamp((setAngle - minAngle) / (maxAngle -  minAngle), animMin, animMax);   
        
        foreach (AnimationState state in anim)
        {
            state.normalizedTime = animTime;
        }
    }

    /// <summary>
    /// OnRenderObject runs once per rendering camera, so the update can happen several times a
    /// frame.
    /// </summary>
    void OnRenderObject()
    {
        MoveAnim();
    }
}
