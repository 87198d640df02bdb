/*
 * Each LateUpdate until Win is called, casts a ray along objTrans's forward up to rayDepth against
 * the mask layers. It reports into a BoolOnOrOff slot whether the ray strikes winTrans.
 */
using UnityEngine;

public class BoolWinRaycast : MonoBehaviour {
	public int index;
	public BoolOnOrOff boolWin;
	bool win;
	public Transform objTrans;
	public GameObject winTrans;
	public LayerMask mask;
	public float rayDepth=50f;

void LateUpdate () {
		if(!win)
			Raycast ();
	}

	void Raycast(){
		RaycastHit hit;
		if (Physics.Raycast (objTrans.position, objTrans.forward, out hit, rayDepth, mask)) {	
			// A hit on any other object writes nothing; only a miss writes false.
			if(hit.transform.gameObject == winTrans){
				SendTrue();
			}
		}else SendFalse();

	}
	
	public void SendTrue(){
		boolWin.SetBool(true, index);
	}
	
	public void SendFalse(){
		boolWin.SetBool(false, index);
	}

	public void Win(){
		win = true;
	}
}
