/*
 * Each LateUpdate, clamps this object's local position between the local positions of two marker
 * transforms, so the bounds follow wherever the markers are placed.
 */
using UnityEngine;

public class DragLocalConstrantGizmo : MonoBehaviour {
	public Transform min;
	public Transform max;
	Transform thisTrans;
	// Use this for initialization
	void Awake () {
		thisTrans = transform;
	}
	//Update is called once per frame
	void LateUpdate () {
		ConstrainX ();
		ConstrainY ();
		ConstrainZ ();
	}
	
	void ConstrainX(){
		// Coordinates are compared raw, so they line up only when min, max and this object share a
		// parent. min and max must be assigned.
		if(thisTrans.localPosition.x < min.localPosition.x)
			thisTrans.localPosition = new Vector3( min.localPosition.x, thisTrans.localPosition.y, thisTrans.localPosition.z);
		
		// Max is applied after min; if min exceeds max on an axis, the result ends at max.
		if(thisTrans.localPosition.x > max.localPosition.x)
			thisTrans.localPosition = new Vector3( max.localPosition.x, thisTrans.localPosition.y, thisTrans.localPosition.z);
	}
	
	void ConstrainY(){
		if(thisTrans.localPosition.y < min.localPosition.y)
			thisTrans.localPosition = new Vector3( thisTrans.localPosition.x, min.localPosition.y, thisTrans.localPosition.z);
		
		if(thisTrans.localPosition.y > max.localPosition.y)
			thisTrans.localPosition = new Vector3( thisTrans.localPosition.x, max.localPosition.y, thisTrans.localPosition.z);
	}
	
	void ConstrainZ(){
		if(thisTrans.localPosition.z < min.localPosition.z)
			thisTrans.localPosition = new Vector3( thisTrans.localPosition.x, thisTrans.localPosition.y, min.localPosition.z);
		
		if(thisTrans.localPosition.z > max.localPosition.z)
			thisTrans.localPosition = new Vector3( thisTrans.localPosition.x, thisTrans.localPosition.y, max.localPosition.z);
	}
}
