/*
 * Runs a 3 by 3 lights puzzle whose cells are numbered 0 to 8 row by row. Each public light0N
 * handler toggles its own cell and the cells above, below, left and right of it. A lit cell shows
 * its face and hides its dot, and lightOn holds the state. The board starts with cells 0, 4 and 5
 * lit. Once every cell is lit, won blocks further presses, and after delay seconds each listed
 * component on an active object is sent its paired method name. resetCall clears won and restores
 * the start board.
 */
using UnityEngine;
using System.Collections;

public class lightPuzzle : MonoBehaviour {

	/// <summary>
	/// lightOn, dot and face hold one entry per cell. The handlers index up to cell 8, so each
	/// array needs nine entries.
	/// </summary>
	public bool[] lightOn;
	public GameObject[] dot;
	public GameObject[] face;	
	public GameObject resetButton;
	int moveNum;
	public bool won;
	
	public float delay;
	/// <summary>
	/// componentName[i] pairs with methodName[i], so methodName needs at least as many entries.
	/// </summary>
	public Component[] componentName;
	public string[] methodName;
	
	// Use this for initialization
	void Start () {
		pickStartLights();
	}
	
	void pickRandLights() {
		// Integer Random.Range excludes its upper bound, so this makes 3 to 7 single-cell toggles
		// over cells 0 to 7, then zeroes the move count.
		int maxNum = Random.Range(3, 8);
		for (int i = 0; i < maxNum; i++) {
			lightSwitch(Random.Range(0,8));
		}
		moveNum = 0;
	}
	
	void pickStartLights() {
		for (int i = 0; i < dot.Length; i++) {
			lightOff(i);
		}
		// After every cell is cleared, toggling 0, 4 and 5 gives the start board. Each toggle
		// plays the dot sound, so setup plays it three times.
		lightSwitch(0);
		lightSwitch(4);
		lightSwitch(5);
	}
	
	void lightOff(int num) {
		dot[num].SetActive(true);
		face[num].SetActive(false);
		lightOn[num] = false;
	}
	
	void lightSwitch(int num) {
		// This flips one cell only. The handlers build a move from several calls, and each call
		// plays its own sound.
		if (lightOn[num] == true) {
			dot[num].SetActive(true);
			face[num].SetActive(false);
			lightOn[num] = false;
		}
		else {
			dot[num].SetActive(false);
			face[num].SetActive(true);
			lightOn[num] = true;
		}
		//Audio Call for Dot
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("sfx_dot_touch");
	}
	
	void moveAdd() {
		moveNum++;
	}
	void moveTextUpdate() {
	}
	void checkWin() {
		bool allLit = true;
		// The loop stops at the first unlit cell. An empty lightOn counts as solved.
		for (int i = 0; i < lightOn.Length; i++) {
			if (lightOn[i] == false) {
				allLit = false;
				break;
			}
		}
		if (allLit == true) {
			Debug.Log("Win");
			winMenu();
			Send();
		}
	}
	
	void winMenu() {
		won = true;
	}
	
	public void resetCall() {
		won = false;
		StartCoroutine("reset");
	}
	
	IEnumerator reset() {
		yield return new WaitForSeconds(0.01f); //to allow some processing for gameobjects to active or deactivate
		pickStartLights();
	}
	
	//Hints
	public void light00() {
		// Once won is set, presses do nothing until resetCall clears it.
		if (won == false) {
			lightSwitch(0);
			lightSwitch(1);
			lightSwitch(3);
			moveAdd();
			StartCoroutine("checkWin", 0.5f);
		}
	}
	public void light01() {
		if (won == false) {
			lightSwitch(1);
			lightSwitch(0);
			lightSwitch(2);
			lightSwitch(4);
			moveAdd();
			StartCoroutine("checkWin", 0.5f);
		}
	}
	public void light02() {
		if (won == false) {
			lightSwitch(2);
			lightSwitch(1);
			lightSwitch(5);
			moveAdd();
			StartCoroutine("checkWin", 0.5f);
		}
	}
	public void light03() {
		if (won == false) {
			lightSwitch(3);
			lightSwitch(0);
			lightSwitch(4);
			lightSwitch(6);
			moveAdd();
			StartCoroutine("checkWin", 0.5f);
		}
	}
	public void light04() {
		if (won == false) {
			// Worked case: pressing the centre toggles cell 4 and cells 1, 3, 5 and 7, so from the
			// start board (0, 4 and 5 lit) it leaves 0, 1, 3 and 7 lit.
			lightSwitch(4);
			lightSwitch(1);
			lightSwitch(3);
			lightSwitch(5);
			lightSwitch(7);
			moveAdd();
			StartCoroutine("checkWin", 0.5f);
		}
	}
	public void light05() {
		if (won == false) {
			lightSwitch(5);
			lightSwitch(2);
			lightSwitch(4);
			lightSwitch(8);
			moveAdd();
			StartCoroutine("checkWin", 0.5f);
		}
	}
	public void light06() {
		if (won == false) {
			lightSwitch(6);
			lightSwitch(3);
			lightSwitch(7);
			moveAdd();
			StartCoroutine("checkWin", 0.5f);
		}
	}
	public void light07() {
		if (won == false) {
			lightSwitch(7);
			lightSwitch(4);
			lightSwitch(6);
			lightSwitch(8);
			moveAdd();
			StartCoroutine("checkWin", 0.5f);
		}
	}
	public void light08() {
		if (won == false) {
			lightSwitch(8);
			lightSwitch(5);
			lightSwitch(7);
			moveAdd();
			StartCoroutine("checkWin", 0.5f);
		}
	}
	//End of Hints
	
	void Send() {
		StartCoroutine(SendDelay());
	}
	
	IEnumerator SendDelay() {
		yield return new WaitForSeconds(delay);
		for(int i = 0; i < componentName.Length ; i++) {
			// Null entries are skipped, as are objects whose own active flag is off.
			if(componentName[i] != null && componentName[i].gameObject.activeSelf) {
				componentName[i].SendMessage(methodName[i]);
			}
		}
	}
}
