/*
 * Tracks a sequence that must be completed in order. order counts up through OrderAddOne, and a
 * flag set through SetBool is accepted only when its index equals order. A wrong index clears all
 * progress through ResetBool, while accepting the last index fires the win messages and freezes
 * further changes through winAll.
 */
using UnityEngine;


public class BoolWinOrder : MonoBehaviour {
	public bool[] win;
	public bool winAll;
	public GameObject[] face;
	public Component[] componentName;
	public string[] methodName;
	public int order=-1;
	public Component resetComp;
	public string resetMethod;
	bool checkOn=true;
	
	public void OrderAddOne(){
		order ++;
	}

	public void ResetBool(){
		if (!winAll) {
						Debug.Log ("Reset");		 
						// order restarts at -1, so one OrderAddOne call makes index 0 the expected
						// step.
						order = -1;
			for (int i=0; i<win.Length; i++) {
					win [i] = false;
				}
			if (resetComp.gameObject.activeSelf)
				resetComp.SendMessage(resetMethod);
		}
	}

	//	Called from BoolWinOrderSet
	public void SetBool(bool winCond, int index){
		if (!winAll) {
						if (order != index)
								ResetBool ();
	
						else {
								win [index] = true;
								if (face[index] != null)
									face [index].SetActive(true);
								if (index == win.Length - 1)
										Send ();
						}
				}
	
	}
	// Called from SetBool
	void Send(){
		Debug.Log ("Win");
		checkOn = false;
		winAll = true;
		for (int i=0; i<componentName.Length; i++) {
			if(componentName[i]!=null)
			if(componentName[i].gameObject.activeSelf)
				componentName[i].SendMessage(methodName[i]);
		}
		
    }
}
