/*
 * Advances one wrapping counter and copies it into every listed DragLocalConstExtend, replacing
 * each one's own count.
 */
using UnityEngine;

public class DragLocalConstExtendMod : MonoBehaviour {
	public int currentModulus=0;
	public int totalModulus;
	public DragLocalConstExtend[] dragLocalConstExtend;
	public GameObject[] swap;

	public void AddMod(){
		currentModulus = (currentModulus +1)%totalModulus;
		for(int i=0; i<dragLocalConstExtend.Length; i++){
			dragLocalConstExtend[i].currentModulus=currentModulus;
		}
	}
}
