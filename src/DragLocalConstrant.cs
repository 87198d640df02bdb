/*
 * Each LateUpdate, clamps this object's local position into a box set by six public bounds, so
 * movement made during Update ends inside it. DragLocalConstExtend rewrites the X and Y bounds at
 * runtime.
 */
using UnityEngine;

public class DragLocalConstrant : MonoBehaviour {
	public float minX;
	public float maxX;
	public float minY;
	public float maxY;
	public float minZ;
	public float maxZ;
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
	// Min is applied before max, so if a min exceeds its max the max wins. Example: minX 0, maxX 5
	// and x 7 give 5.
	if(thisTrans.localPosition.x < minX)
			thisTrans.localPosition = new Vector3( minX, thisTrans.localPosition.y, thisTrans.localPosition.z);
		
		if(thisTrans.localPosition.x > maxX)
			thisTrans.localPosition = new Vector3( maxX, thisTrans.localPosition.y, thisTrans.localPosition.z);
	}
	
	void ConstrainY(){
	if(thisTrans.localPosition.y < minY)
			thisTrans.localPosition = new Vector3( thisTrans.localPosition.x, minY, thisTrans.localPosition.z);
		
		if(thisTrans.localPosition.y > maxY)
			thisTrans.localPosition = new Vector3( thisTrans.localPosition.x, maxY, thisTrans.localPosition.z);
	}

	void ConstrainZ(){
		// Unset Z bounds default to 0 and pin z there.
		if(thisTrans.localPosition.z < minZ)
			thisTrans.localPosition = new Vector3( thisTrans.localPosition.x, thisTrans.localPosition.y, minZ);
		
		if(thisTrans.localPosition.z > maxZ)
			thisTrans.localPosition = new Vector3( thisTrans.localPosition.x, thisTrans.localPosition.y, maxZ);
	}
}
