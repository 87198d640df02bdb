/*
 * Fires its on messages when every flag is false, and its off messages as soon as any flag becomes
 * true. Flags arrive through SetBool, and the check runs each LateUpdate while checkOn is set.
 */
using UnityEngine;

public class BoolOnOrOffInverse : MonoBehaviour {
	public bool[] win;
	public bool winAll;
	public Component[] componentName;
	public string[] methodName;
	public Component[] offComponentName;
	public string[] offMethodName;
	bool sendOff=false;
	bool checkOn=true;
	bool sendOn=true;
	
	
	// Update is called once per frame
	void LateUpdate () {
		CheckAllWin();
	}
	
	/// <summary>
	/// An empty win array counts as all false, so Send fires on the first checked frame.
	/// </summary>
	void CheckAllWin(){
		if(checkOn){
			for (int i=0; i<win.Length; i++) {
				if (win [i]) {
					if (sendOff)
						SendOff ();
					return;
				}
			}
			if(sendOn)
				Send();
		}
	}
	
	public void SetBool(bool winCond, int index){
		win [index] = winCond;
	}
	
	void Send(){
		sendOn = false;
		sendOff = true;
		for (int i=0; i<componentName.Length; i++) {
			if(componentName[i]!=null)
				if(componentName[i].gameObject.activeInHierarchy)
					componentName[i].SendMessage(methodName[i]);
		}
		
	}
	
	void SendOff(){
		sendOn=true;
		sendOff = false;
		for (int i=0; i<offComponentName.Length; i++) {
			if(offComponentName[i]!=null)
				if(offComponentName[i].gameObject.activeInHierarchy)
					offComponentName[i].SendMessage(offMethodName[i]);
		}
		
	}
	
	public void CheckOff(){
		checkOn = false;
	}
	
	public void CheckOn(){
		checkOn = true;
	}
}
