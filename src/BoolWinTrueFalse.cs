/*
 * Relays true or false into one BoolWin slot; boolWin must be assigned.
 */
using UnityEngine;

public class BoolWinTrueFalse : MonoBehaviour {
	public int index;
	public BoolWin boolWin;
	
	public void SendTrue(){
		boolWin.SetBool(true, index);
	}
	
	public void SendFalse(){
		boolWin.SetBool(false, index);
	}
}
