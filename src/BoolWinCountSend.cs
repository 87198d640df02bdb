/*
 * Every LateUpdate, reads the first count flags of the BoolWin on the same object. It sends the
 * true message set when all of them are set, and the false set otherwise.
 */
using UnityEngine;

public class BoolWinCountSend : MonoBehaviour {
	private BoolWin boolWin;
	public int count;
	public Component[] componentTrue;
	public string[] methodTrue;
	public Component[] componentFalse;
	public string[] methodFalse;

	void Awake () {
		boolWin=GetComponent<BoolWin>();
	}

	// Update is called once per frame
	void LateUpdate () {
		CheckWin ();
	}

	void CheckWin(){
		// count must not exceed the BoolWin's win length. Both sets are re-sent every frame, not
		// only on change.
		for (int i=0; i<count; i++) {
			if(!boolWin.win[i]){
				SendCountFalse();
				return;
			}
		}
		SendCountTrue ();
	}

	void SendCountTrue(){
		for(int i=0; i<componentTrue.Length; i++){
			if(componentTrue[i]!=null)
				if(componentTrue[i].gameObject.activeSelf)
					componentTrue[i].SendMessage(methodTrue[i]);
		}
	}

	void SendCountFalse(){
		for(int i=0; i<componentFalse.Length; i++){
			if(componentFalse[i]!=null)
				if(componentFalse[i].gameObject.activeSelf)
					componentFalse[i].SendMessage(methodFalse[i]);
		}
	}
}
