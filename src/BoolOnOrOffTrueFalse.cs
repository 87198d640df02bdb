/*
 * Relays true or false into one BoolOnOrOff slot, doing nothing when no target is assigned.
 */
using UnityEngine;

public class BoolOnOrOffTrueFalse : MonoBehaviour {
	public int index;
	public BoolOnOrOff boolWin;
	
	public void SendTrue(){
		if(boolWin!=null)
			boolWin.SetBool(true, index);
	}
	
	public void SendFalse(){
		if(boolWin!=null)
			boolWin.SetBool(false, index);
	}
}
