/*
 * Collects flags through SetBool. In the first LateUpdate where all are true, it sends each listed
 * message once, then stops checking until Reset clears every flag.
 */
using UnityEngine;

public class BoolWin : MonoBehaviour {
	public bool[] win;
	public bool winAll;
	public Component[] componentName;
	public string[] methodName;
	bool checkOn=true;
	
	
	// Update is called once per frame
	void LateUpdate () {
		CheckAllWin();
	}

	void CheckAllWin(){
		if(checkOn){
		for (int i=0; i<win.Length; i++) {
						if (!win [i])
								return;
				}
		Send();
		}
	}

	public void SetBool(bool winCond, int index){
		win [index] = winCond;
	}

	void Send(){
		checkOn = false;
		winAll = false;
		for (int i=0; i<componentName.Length; i++) {
			// Only objects that are active themselves receive the message; activeSelf ignores the
			// state of parents.
			if(componentName[i]!=null)
			if(componentName[i].gameObject.activeSelf)
				componentName[i].SendMessage(methodName[i]);
		}
		
    }

	public void Reset(){
		for (int i=0; i<win.Length; i++) {
			win[i]=false;
		}
		checkOn=true;
	}
}
