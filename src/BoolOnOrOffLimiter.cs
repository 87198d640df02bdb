/*
 * Each LateUpdate, reports to a BoolOnOrOff slot whether a transform's local position on one
 * chosen axis lies strictly above limit, writing the flag every frame.
 */
using UnityEngine;

public class BoolOnOrOffLimiter : MonoBehaviour {
	public int index;
	public BoolOnOrOff boolWin;
	public Transform objTrans;
	public float limit;
	public bool axisX;
	public bool axisY;
	public bool axisZ;

	void LateUpdate () {
		// Only the first enabled axis in X, Y, Z order is checked; with none enabled the flag is
		// left alone.
		if(axisX)
			CheckX();
		else if(axisY)
			CheckY();
		else if(axisZ)
			CheckZ();
	}
	
	void CheckX(){
		if(objTrans.localPosition.x>limit){
			SendTrue();
		}
		else{
			SendFalse();
		}
	}
	
	void CheckY(){
		if(objTrans.localPosition.y>limit){
			SendTrue();
		}
		else{
			SendFalse();
		}
	}
	
	void CheckZ(){
		if(objTrans.localPosition.z>limit){
			SendTrue();
		}
		else{
			SendFalse();
		}
	}
	
	public void SendTrue(){
		boolWin.SetBool(true, index);
	}
	
	public void SendFalse(){
		boolWin.SetBool(false, index);
	}
}
