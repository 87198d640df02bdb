/*
 * Each LateUpdate, tests whether an object is near a target position, matches the target's angle
 * on one axis, or both, and writes the result into one slot of a BoolWin. Once Win is called the
 * test stops for good, since nothing here clears the latch, so the last written flag stays.
 */
using UnityEngine;

public class BoolWinPosThreshold : MonoBehaviour {
	public int index;
	public BoolWin boolWin;
	bool win;
	public Transform objTrans;
	public Transform winTrans;
	public bool posWin;
	public float posThreshold;
	public bool rotWin;
	public float rotThreshold;
	public bool axisX;
	public bool axisY;
	public bool axisZ;	

	void LateUpdate () {
		// With neither posWin nor rotWin set, nothing is written.
		if (!win) {
			if(posWin && !rotWin)
				PosWinCond ();
			else if(rotWin && !posWin)
				RotWinCond();
			else if(posWin && rotWin)
				PosRotWinCond();
		}
	}

	void PosWinCond(){
		// Each world axis must lie strictly within posThreshold of the target's value, an open
		// box. Example: target y 1 with threshold 0.2 accepts y strictly between 0.8 and 1.2;
		// exactly 1.2 writes false.
		if (objTrans.position.x > winTrans.position.x-posThreshold) {
			if(objTrans.position.x < winTrans.position.x+posThreshold){
				if(objTrans.position.y > winTrans.position.y-posThreshold){
					if(objTrans.position.y < winTrans.position.y+posThreshold){
						if(objTrans.position.z > winTrans.position.z-posThreshold){
							if(objTrans.position.z < winTrans.position.z+posThreshold){
								SendTrue();
							}else SendFalse();
						}else SendFalse();
					}else SendFalse();
				}else SendFalse();
			}else SendFalse();
		}else SendFalse();
	}

	void RotWinCond(){
		float localAngle, winAngle;
		// Axes are tried in X, Y, Z order and only the first enabled one is compared; with none
		// enabled false is written.
		if(axisX){
			localAngle=objTrans.localEulerAngles.x;
			// Angles above 180 are shifted to -180..180 so a tilt just past zero compares near
			// zero. Example: 355 becomes -5. The target's angle is shifted the same way.
			localAngle=(localAngle>180)?localAngle-360:localAngle;
			winAngle=winTrans.localEulerAngles.x;
			winAngle=(winAngle>180)?winAngle-360:winAngle;
			// Example: target 10 and rotThreshold 3 accept shifted angles strictly between 7 and
			// 13.
			if (localAngle > winAngle - rotThreshold) {
				if (localAngle < winAngle + rotThreshold) {
					SendTrue ();
				}else SendFalse();
			} else SendFalse();
		}else if(axisY){
			localAngle=objTrans.localEulerAngles.y;
			localAngle=(localAngle>180)?localAngle-360:localAngle;
			winAngle=winTrans.localEulerAngles.y;
			winAngle=(winAngle>180)?winAngle-360:winAngle;
			if (localAngle > winAngle - rotThreshold) {
				if (localAngle < winAngle + rotThreshold) {
					SendTrue ();
				}else SendFalse();
			}else SendFalse();
		}else if(axisZ){
			localAngle=objTrans.localEulerAngles.z;
			localAngle=(localAngle>180)?localAngle-360:localAngle;
			winAngle=winTrans.localEulerAngles.z;
			winAngle=(winAngle>180)?winAngle-360:winAngle;
			if (localAngle > winAngle - rotThreshold) {
				if (localAngle < winAngle + rotThreshold) {
					SendTrue ();
				}else SendFalse();
			} else SendFalse();
		}else{
			SendFalse();
		}
	}
	
	/// <summary>
	/// Same box test as PosWinCond followed by the angle test of RotWinCond; a failed box axis
	/// writes false without checking rotation.
	/// </summary>
	void PosRotWinCond(){
		if (objTrans.position.x > winTrans.position.x-posThreshold) {
			if(objTrans.position.x < winTrans.position.x+posThreshold){
				if(objTrans.position.y > winTrans.position.y-posThreshold){
					if(objTrans.position.y < winTrans.position.y+posThreshold){
						if(objTrans.position.z > winTrans.position.z-posThreshold){
							if(objTrans.position.z < winTrans.position.z+posThreshold){
								float localAngle, winAngle;
								// With no axis flag set, a position inside the box writes nothing,
								// leaving the slot unchanged.
								if(axisX){
									localAngle=objTrans.localEulerAngles.x;
									// Example: an object at 358 shifts to -2 and a target at 3
									// stays 3; with rotThreshold 6 the range -3..9 accepts it.
									localAngle=(localAngle>180)?localAngle-360:localAngle;
									winAngle=winTrans.localEulerAngles.x;
									winAngle=(winAngle>180)?winAngle-360:winAngle;
									if (localAngle > winAngle - rotThreshold) {
										if (localAngle < winAngle + rotThreshold) {
											SendTrue ();
										}else SendFalse();
									} else SendFalse();
								}else if(axisY){
									localAngle=objTrans.localEulerAngles.y;
									localAngle=(localAngle>180)?localAngle-360:localAngle;
									winAngle=winTrans.localEulerAngles.y;
									winAngle=(winAngle>180)?winAngle-360:winAngle;
									if (localAngle > winAngle - rotThreshold) {
										if (localAngle < winAngle + rotThreshold) {
											SendTrue ();
										}else SendFalse();
									} else SendFalse();
								}else if(axisZ){
									localAngle=objTrans.localEulerAngles.z;
									localAngle=(localAngle>180)?localAngle-360:localAngle;
									winAngle=winTrans.localEulerAngles.z;
									winAngle=(winAngle>180)?winAngle-360:winAngle;
									if (localAngle > winAngle - rotThreshold) {
										if (localAngle < winAngle + rotThreshold) {
											SendTrue ();
										}else SendFalse();
									} else SendFalse();
								}
							}else SendFalse();
						}else SendFalse();
					}else SendFalse();
				}else SendFalse();
			}else SendFalse();
		}else SendFalse();
	}

	/// <summary>
	/// index must fall inside the BoolWin's win array, else SetBool throws.
	/// </summary>
	public void SendTrue(){
		boolWin.SetBool(true, index);
	}
	
	public void SendFalse(){
		boolWin.SetBool(false, index);
	}

	public void Win(){
		win = true;
	}
}
