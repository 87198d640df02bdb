/*
 * Reports step index as done to a BoolWinOrder when Set is called.
 */
using UnityEngine;

public class BoolWinOrderSet : MonoBehaviour {
	public BoolWinOrder boolwin;
	public int index;
	public void Set(){
		boolwin.SetBool(true, index);
	}
}
