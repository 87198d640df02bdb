/*
 * Marks one BoolWin slot true when Set is called; never clears it.
 */
using UnityEngine;

public class BoolWinSet : MonoBehaviour {
	public BoolWin boolwin;
	public int index;
	public void Set(){
		boolwin.SetBool(true, index);
	}
}
