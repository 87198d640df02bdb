/*
 * Watches an array of flags every LateUpdate. It fires one set of SendMessage calls when all flags
 * are true, and another set when any flag drops back to false. Other components write the flags
 * through SetBool, and CheckOff or CheckOn pause or resume the watching.
 */
using UnityEngine;

public class BoolOnOrOff : MonoBehaviour {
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
	/// sendOn and sendOff alternate, so each set fires once per change, and the off set stays
	/// silent until the on set has fired. An empty win array counts as all true.
	/// </summary>
	void CheckAllWin(){
		if(checkOn){
		for (int i=0; i<win.Length; i++) {
						if (!win [i]) {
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
