using UnityEngine;

/// <summary>
/// Turns its object about Y while dragging on no object, then keeps turning after release with the turn rate
/// dying away. isReversed is true while the object faces the far side.
/// </summary>
public class CamRotationYInertia : MonoBehaviour
{
	public float speed = 0.2f;
	public float damping = 5f;
	public bool isReversed;

	// Degrees turned by the last drag update; Update keeps turning by it after release.
	float rate;
	bool dragging;

	void Awake()
	{
		CheckReversed();
	}

	void OnEnable()
	{
		EasyTouch.On_Drag += On_Drag;
		EasyTouch.On_DragEnd += On_DragEnd;
	}

	void OnDisable()
	{
		UnsubscribeEvent();
	}

	void OnDestroy()
	{
		UnsubscribeEvent();
	}

	void UnsubscribeEvent()
	{
		EasyTouch.On_Drag -= On_Drag;
		EasyTouch.On_DragEnd -= On_DragEnd;
	}

	void On_Drag(Gesture gesture)
	{
		// A drag on a picked object moves that piece, not the camera.
		if (gesture.pickedObject != null)
			return;
		dragging = true;
		rate = gesture.deltaPosition.x * speed;
		Turn(rate);
	}

	void On_DragEnd(Gesture gesture)
	{
		dragging = false;
	}

	void Update()
	{
		// A zero deltaTime (paused) stops the turn instead of repeating it every frame.
		if (dragging || rate == 0 || Time.deltaTime <= 0)
			return;
		rate = Mathf.Lerp(rate, 0, damping * Time.deltaTime);
		Turn(rate);
	}

	void Turn(float angle)
	{
		transform.Rotate(new Vector3(0, angle, 0));
		CheckReversed();
	}

	void CheckReversed()
	{
		float y = transform.localEulerAngles.y;
		isReversed = y > 90 && y < 270;
	}
}
