using UnityEngine;
using System.Collections;

/// <summary>
/// Moves this object with a one-finger drag and rotates it about its Z axis with a two-finger twist
/// on it or on a direct child. Once a twist happens, dragging stays blocked until a new touch
/// begins.
/// </summary>
public class DragTwistZ : MonoBehaviour
{
	public bool twistable;
	public bool invertTwist;
	public bool twistWithDrag;
	
	/// <summary>
	/// Offset from the object to the touch's world point when the drag starts, so the object keeps
	/// its grip instead of jumping to the finger. Example: touch at (2,1,0) and object at (1,1,0)
	/// gives (1,0,0), so a touch at (5,1,0) later places the object at (4,1,0).
	/// </summary>
	private Vector3 deltaPosition;

	private Vector3 currentPos;
	/// <summary>
	/// Only the finger that started the drag can move the object.
	/// </summary>
	private int fingerIndex;
	
	private bool isTwisting;
	
	private GameObject parentObj;
	/// <summary>
	/// Set by any twist on a picked object and cleared only by the next On_TouchStart, so a drag
	/// cannot resume within the same touch.
	/// </summary>
	private bool dontMove;

	void Awake()
	{
		parentObj = this.gameObject;
	}

    void OnEnable()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_Drag += On_Drag;

        EasyTouch.On_DragStart += On_DragStart;
        EasyTouch.On_DragEnd += On_DragEnd;

        EasyTouch.On_TouchStart2Fingers += On_TouchStart2Fingers;
        EasyTouch.On_Twist += On_Twist;
        EasyTouch.On_TwistEnd += On_TwistEnd;
		EasyTouch.On_Cancel2Fingers += On_Cancel2Fingers;
	}

	void OnDisable()
	{
		// Removing a handler that is not subscribed does nothing, so calling this from both
		// OnDisable and OnDestroy is harmless.
		UnsubscribeEvent();
	}

	void OnDestroy()
	{
		UnsubscribeEvent();
	}
	
	//******** Method  Touch ************//
	public void UnsubscribeEvent()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;

		EasyTouch.On_Drag -= On_Drag;

		EasyTouch.On_DragStart -= On_DragStart;
		EasyTouch.On_DragEnd -= On_DragEnd;

		EasyTouch.On_TouchStart2Fingers -= On_TouchStart2Fingers;
        EasyTouch.On_Twist -= On_Twist;
        EasyTouch.On_TwistEnd -= On_TwistEnd;
        EasyTouch.On_Cancel2Fingers -= On_Cancel2Fingers;
	}

    public void On_TouchStart(Gesture gesture)
    {
        dontMove = false;
    
    }

    // Drag Method   
    public void On_DragStart(Gesture gesture)
    {
		if (gesture != null) {
			if (gesture.pickedObject == this.gameObject) {
				fingerIndex = gesture.fingerIndex;
				
				Vector3 position = gesture.GetTouchToWorldPoint(gesture.pickedObject.transform.position);
			
				deltaPosition = position - transform.position;
			}
		}
	}

	public void On_Drag(Gesture gesture)
	{
		if (gesture != null) {
			if (gesture.pickedObject != null) {
				if (gesture.pickedObject == this.gameObject && fingerIndex == gesture.fingerIndex && isTwisting == false && dontMove == false) {
					
					Vector3 position = gesture.GetTouchToWorldPoint (gesture.pickedObject.transform.position);
					transform.position = position - deltaPosition;
				
				}
			}
		}
    }

    public void On_DragEnd(Gesture gesture)
    {
        isTwisting = false;
    }

	public void On_TouchStart2Fingers( Gesture gesture){

		if( gesture != null)
		{
			// The twist needs a picked object that is either this object or one of its direct
			// children.
			if( twistable && gesture.pickedObject!= null){
				
				if( gesture.pickedObject == parentObj){
					// Pinch is turned off so two fingers only rotate the object. On_TwistEnd or
					// On_Cancel2Fingers turns it back on.
					EasyTouch.SetEnableTwist(true);
					EasyTouch.SetEnablePinch( false);
                }
				else if( gesture.pickedObject.transform.parent != null && gesture.pickedObject.transform.parent.gameObject == parentObj){
			
					EasyTouch.SetEnableTwist(true);
					EasyTouch.SetEnablePinch( false);
				}
			}
		}
		
	}
    public void On_Twist(Gesture gesture)
    {
		if( gesture!= null ){
			if( twistable && gesture.pickedObject != null){

				dontMove = true;

				if( gesture.pickedObject == parentObj){
					isTwisting = true;
					// Rotate works in local space, so invertTwist turns a twistAngle of 5 into a
					// rotation of -5 degrees about the object's own Z axis.
					if( invertTwist){
						parentObj.transform.Rotate( new Vector3( 0,0, -gesture.twistAngle));
					}
					else{
						parentObj.transform.Rotate( new Vector3( 0,0, gesture.twistAngle));
					}
				}
				else if(gesture.pickedObject.transform.parent != null && gesture.pickedObject.transform.parent.gameObject == parentObj){
					isTwisting = true;
					if( invertTwist){
						parentObj.transform.Rotate( new Vector3( 0,0, -gesture.twistAngle));
					}
					else{
						parentObj.transform.Rotate( new Vector3( 0,0, gesture.twistAngle));
					}
				}
			}
		}
	}

    public void On_TwistEnd(Gesture gesture)
    {
		EasyTouch.SetEnablePinch(true);
		isTwisting = false;
    
    }

	public void On_Cancel2Fingers(Gesture gesture)
	{
		EasyTouch.SetEnablePinch(true);
		isTwisting = false;
    }
	
	public void CancelTouch()
	{
		UnsubscribeEvent();
	}
	
	public void ReleaseTouch()
	{
		StartCoroutine( TouchUp());
	}
	
	/// <summary>
	/// Ignores the touch events that remain in this frame, then subscribes again at the end of the
	/// frame.
	/// </summary>
	IEnumerator TouchUp()
	{
		UnsubscribeEvent();
		yield return new WaitForEndOfFrame();
		OnEnable();
	}
}
