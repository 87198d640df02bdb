/*
 * Switches the drag bounds of several DragLocalConstrant components between three preset sets.
 * SetConstraint advances a wrapping counter and, after delay seconds, applies set 0 when the
 * counter is zero. Otherwise it picks set 1 or 2 by comparing the tracked swap object's local
 * position with a split value, and swaps which of two objects is active to match.
 */
using UnityEngine;
using System.Collections;

public class DragLocalConstExtend : MonoBehaviour{
	public float delay;
	public float[] extMinX;
	public float[] extMaxX;
	public float[] extMinY;
	public float[] extMaxY;
	public DragLocalConstrant[] dragLocalConstrant;
	public int currentModulus;
	/// <summary>
	/// Must be above zero, since AddMod takes the counter modulo this value.
	/// </summary>
	public int totalModulus;
	public bool useX;
	public bool useY;
	public int separationIndex;
	public GameObject[] swapObj;
	int swapIndex;

	public void SetConstraint(){
		AddMod ();
		StartCoroutine (Set());
	}
	
	IEnumerator Set(){
		// currentModulus is read after the wait, so a change made during the delay, such as by
		// DragLocalConstExtendMod, decides the outcome.
		yield return new WaitForSeconds(delay);
			if (currentModulus==0) {
			for(int i=0; i<dragLocalConstrant.Length; ++i){
			dragLocalConstrant [i].maxX = extMaxX [0];
			dragLocalConstrant [i].minX = extMinX [0];
			dragLocalConstrant [i].maxY = extMaxY [0];
			dragLocalConstrant [i].minY = extMinY [0];
				}
			}
			else
			if(currentModulus!=0){
				if(useX){
					// extMinX[separationIndex] acts as the split: at or above it selects set 1,
					// below it set 2. The bound arrays need at least three entries and swapObj at
					// least two.
					if(swapObj[swapIndex].transform.localPosition.x>=extMinX[separationIndex]){
						for(int i=0; i<dragLocalConstrant.Length; ++i){
						dragLocalConstrant [i].maxX = extMaxX [1];
						dragLocalConstrant [i].minX = extMinX [1];
						dragLocalConstrant [i].maxY = extMaxY [1];
						dragLocalConstrant [i].minY = extMinY [1];
							// The active check lets the swap run on the first pass of the loop
							// only; later passes find swapObj[1] already off.
							if(swapObj[1].activeSelf){
							swapIndex=0;
							swapObj[0].SetActive(true);
							swapObj[0].transform.localPosition=swapObj[1].transform.localPosition;
							swapObj[1].SetActive(false);
							}
						}
					}else{
						for(int j=0; j<dragLocalConstrant.Length; ++j){

						dragLocalConstrant [j].maxX = extMaxX [2];
						dragLocalConstrant [j].minX = extMinX [2];
						dragLocalConstrant [j].maxY = extMaxY [2];
						dragLocalConstrant [j].minY = extMinY [2];
							if(swapObj[0].activeSelf){
							swapIndex=1;
							swapObj[1].SetActive(true);
							swapObj[1].transform.localPosition=swapObj[0].transform.localPosition;
							swapObj[0].SetActive(false);
							}
						}
					}
				}else if(useY){
					if(swapObj[swapIndex].transform.localPosition.y>=extMinY[separationIndex]){
					for (int i=0; i<dragLocalConstrant.Length; i++) {
						dragLocalConstrant [i].maxX = extMaxX [1];
						dragLocalConstrant [i].minX = extMinX [1];
						dragLocalConstrant [i].maxY = extMaxY [1];
						dragLocalConstrant [i].minY = extMinY [1];
						if(swapObj[1].activeSelf){
							swapIndex=0;
							swapObj[0].SetActive(true);
							swapObj[0].transform.localPosition=swapObj[1].transform.localPosition;
							swapObj[1].SetActive(false);
							}
						}
				}else{
					for (int j=0; j<dragLocalConstrant.Length; j++) {
						dragLocalConstrant [j].maxX = extMaxX [2];
						dragLocalConstrant [j].minX = extMinX [2];
						dragLocalConstrant [j].maxY = extMaxY [2];
						dragLocalConstrant [j].minY = extMinY [2];
						if(swapObj[0].activeSelf){
							swapIndex=1;
							swapObj[1].SetActive(true);
							swapObj[1].transform.localPosition=swapObj[0].transform.localPosition;
							swapObj[0].SetActive(false);
							}
						}
					}
				}
			}
	}

	void AddMod(){
		// Example: with totalModulus 2 the counter goes 0, 1, 0, so every second call restores set
		// 0.
		currentModulus = (currentModulus +1)%totalModulus;
	}
}
