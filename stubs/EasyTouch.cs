// Stand-in for the EasyTouch touch-gesture plug-in: the host raises gestures, which reach subscribers only while a live, enabled EasyTouch component is in the scene.
using System.Collections.Generic;
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
	public delegate void GestureHandler(Gesture gesture);

	public enum GestureEvent { TouchStart, Drag, DragStart, DragEnd, TouchStart2Fingers, Twist, TwistEnd, Cancel2Fingers }

	public static event GestureHandler On_TouchStart;
	public static event GestureHandler On_Drag;
	public static event GestureHandler On_DragStart;
	public static event GestureHandler On_DragEnd;
	public static event GestureHandler On_TouchStart2Fingers;
	public static event GestureHandler On_Twist;
	public static event GestureHandler On_TwistEnd;
	public static event GestureHandler On_Cancel2Fingers;

	public static bool PinchEnabled = true;

	public static readonly List<EasyTouch> Instances = new List<EasyTouch>();

	public bool enable = true;

	void Awake()
	{
		Instances.Add(this);
	}

	void OnDestroy()
	{
		Instances.Remove(this);
	}

	public static void SetEnableTwist(bool enable)
	{
	}

	public static void SetEnablePinch(bool enable)
	{
		PinchEnabled = enable;
	}

	// True while some EasyTouch in the scene is alive, active and enabled, and its enable is set.
	public static bool IsListening()
	{
		foreach (EasyTouch e in Instances)
		{
			if (e != null && e.isActiveAndEnabled && e.enable)
				return true;
		}
		return false;
	}

	// Host API: sends the gesture to that event's subscribers; returns false (and sends nothing)
	// when no live, enabled EasyTouch is listening.
	public static bool Raise(GestureEvent evt, Gesture gesture)
	{
		if (!IsListening())
			return false;
		GestureHandler handler = null;
		switch (evt)
		{
		case GestureEvent.TouchStart: handler = On_TouchStart; break;
		case GestureEvent.Drag: handler = On_Drag; break;
		case GestureEvent.DragStart: handler = On_DragStart; break;
		case GestureEvent.DragEnd: handler = On_DragEnd; break;
		case GestureEvent.TouchStart2Fingers: handler = On_TouchStart2Fingers; break;
		case GestureEvent.Twist: handler = On_Twist; break;
		case GestureEvent.TwistEnd: handler = On_TwistEnd; break;
		case GestureEvent.Cancel2Fingers: handler = On_Cancel2Fingers; break;
		}
		if (handler != null)
			handler(gesture);
		return true;
	}

	public static void ResetStandIn()
	{
		On_TouchStart = null;
		On_Drag = null;
		On_DragStart = null;
		On_DragEnd = null;
		On_TouchStart2Fingers = null;
		On_Twist = null;
		On_TwistEnd = null;
		On_Cancel2Fingers = null;
		Instances.Clear();
		PinchEnabled = true;
	}
}

public class Gesture
{
	public GameObject pickedObject;
	public int fingerIndex;
	public float twistAngle;
	public Vector2 position;
	public Vector2 deltaPosition;

	// No camera here: screen coordinates are world x/y, so this is the touch position at the
	// depth of the given point.
	public Vector3 GetTouchToWorldPoint(Vector3 position3D)
	{
		return new Vector3(position.x, position.y, position3D.z);
	}
}
