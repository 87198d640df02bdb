/*
 * When CheckThreshold is called, tests whether an object sits near a target position, matches its
 * angle on one axis, or both, and writes the result into one slot of a BoolWin. It runs only on
 * demand, not every frame. Win latches the test off so the last written flag stays, and Reset lets
 * checks resume.
 */
using UnityEngine;

public class BoolWinPosThresRelease : MonoBehaviour {
	public int index;
	public BoolWin boolWin;
	/// <summary>
	/// Serialized so the latch shows in the Inspector and can be preset there.
	/// </summary>
	[SerializeField]
	private bool win;
	public Transform objTrans;
	public Transform winTrans;
	public bool posWin;
	public float posThreshold;
	public bool rotWin;
	public float rotThreshold;
	public bool axisX;
	public bool axisY;
	public bool axisZ;

	public void CheckThreshold(){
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
		// Each axis must lie strictly inside the target's value plus or minus posThreshold, an
		// open box in world space. Example: target x 2 and threshold 0.5 accept x just above 1.5
		// to just below 2.5; exactly 2.5 writes false.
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
		// Only the first enabled axis in X, Y, Z order is compared; with none enabled the flag is
		// written false.
		if(axisX){
			localAngle=objTrans.localEulerAngles.x;
			// localEulerAngles run 0 to 360; values above 180 are shifted to -180..180 so a tilt
			// past zero stays near zero. Example: 350 becomes -10. The target's angle is shifted
			// the same way.
			localAngle=(localAngle>180)?localAngle-360:localAngle;
			winAngle=winTrans.localEulerAngles.x;
			winAngle=(winAngle>180)?winAngle-360:winAngle;
			// The object's angle must be strictly within rotThreshold of the target's. Example:
			// target 20 and threshold 5 accept angles strictly between 15 and 25.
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
	/// Runs the same box test as PosWinCond and then the angle test of RotWinCond; any failed box
	/// axis writes false without looking at rotation.
	/// </summary>
	void PosRotWinCond(){
		if (objTrans.position.x > winTrans.position.x-posThreshold) {
			if(objTrans.position.x < winTrans.position.x+posThreshold){
				if(objTrans.position.y > winTrans.position.y-posThreshold){
					if(objTrans.position.y < winTrans.position.y+posThreshold){
						if(objTrans.position.z > winTrans.position.z-posThreshold){
							if(objTrans.position.z < winTrans.position.z+posThreshold){
								float localAngle, winAngle;
								// Example: a target angle of 350 shifts to -10, so with
								// rotThreshold 10 an object at 5 is outside -20..0 and writes
								// false. If no axis flag is set, a position inside the box writes
								// nothing and leaves the slot as it was.
								if(axisX){
									localAngle=objTrans.localEulerAngles.x;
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

	//Called from script by event
	public void Win(){
		Debug.Log ("Win");
		win = true;
	}
	/// <summary>
	/// Clears only the latch; the BoolWin slot keeps whatever was last written until the next
	/// check.
	/// </summary>
	public void Reset(){
		win = false;
	}
}
