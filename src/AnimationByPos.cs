/*
 * Each render call sets the Animator's playback speed from obj's distance to start along one
 * chosen axis. That distance is taken as a fraction of the start–end distance, times speed. Start
 * sets speed 0, so nothing plays until obj moves.
 */
using UnityEngine;

public class AnimationByPos : MonoBehaviour 
{
	public bool moveX;
	public bool moveY;
	public bool moveZ;
	public Animator anim;
	public float speed;
    public Transform obj;
	public Transform start;
	public Transform end;

	void Start () 
	{
		anim.speed = 0;
	}

	void OnRenderObject()
	{
		if (moveX)
		{
			// Example: start x 0, end x 4, obj x 1, speed 2 gives 0.5. The axis flags are checked
			// in the order x, then y, then z.
			anim.speed = Mathf.Abs(start.localPosition.x - obj.localPosition.x) / Mathf.Abs(start.localPosition.x - end.localPosition.x) * speed;
		}

		else if (moveY)
		{
            anim.speed = Mathf.Abs(start.localPosition.y - obj.localPosition.y) / Mathf.Abs(start.localPosition.y - end.localPosition.y) * speed;
		}

		else if (moveZ)
		{
			anim.speed = Mathf.Abs(start.localPosition.z - obj.localPosition.z) / Mathf.Abs(start.localPosition.z - end.localPosition.z) * speed;
		}
	}
}
