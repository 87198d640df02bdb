/*
 * A nine-light puzzle in which pressing a light flips it and its up, down, left and right
 * neighbours on a three-by-three grid numbered row by row; the goal is every light on. Start and
 * reset scramble the board with random single-light flips. Each press handler counts a move,
 * refreshes both labels and runs checkWin, and a win blocks further presses until reset.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class lightPuzzle_bak : MonoBehaviour {
	public Button[] lightButton;
	public bool[] lightOn;
	public Sprite[] sprites;
	public Button resetButton;
	public GameObject winBox;
	public Text moveText;
	public Text winText;
	public int moveNum;
	public bool won;

	void Start(){
		pickRandLights();
	}

	void pickRandLights(){
		// The int Range excludes 8, so 3 to 7 flips are made, applied to the current lights
		// without clearing them; a reset after a win therefore starts from all lit.
		int randNum = Random.Range(3, 8);
		for(int i = 0; i < randNum; i++){
			// The upper bound 8 is exclusive, so light 8 is never picked here as a starting
			// toggle.
			// Each toggle is a plain flip, so picking the same index twice cancels out and the
			// start can have fewer lit cells than the toggle count.
			lightSwitch(Random.Range(0, 8)); 
		}
		moveNum = 0;
		moveTextUpdate();
	}

	void lightSwitch(int num){
		if(lightOn[num] == true){
			// Alpha 0 hides an off light's image and alpha 1 shows it, keeping lightOn and the
			// visible state in step.
			lightButton[num].image.color = new Vector4(1,1,1,0);
			lightOn[num] = false;
		}
		else{
			lightButton[num].image.color = new Vector4(1,1,1,1);
			lightOn[num] = true;
		}
		// Every flip clicks, so a centre press plays five clicks.
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("click", 1f); 
	}

	void moveAdd(){
		moveNum++;
	}

	void moveTextUpdate(){
		// Both labels get the same count, so the win box shows the final move total.
		moveText.text = moveNum.ToString();
		winText.text = moveNum.ToString();
	}

	void checkWin(){
		bool win = true;
		// Stops at the first unlit light; with only light 4 off, it returns after index 4 and
		// shows no win box.
		for(int i = 0; i < lightOn.Length; i++){
			if(lightOn[i] == false){
				win = false;
				break;
			}
		}
		if(win == true){
			winMenu();
		}
	}

	void winMenu(){
		won = true;
		winBox.SetActive(true);
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("win", 1f);
	}

	public void resetCall(){
		won = false;
		winBox.SetActive(false);
		// Shown for the 0.01-second wait and hidden again once the board is rescrambled.
		resetButton.image.color = new Vector4(1,1,1,1);
		StartCoroutine("reset");
	}

	IEnumerator reset(){
		yield return new WaitForSeconds(0.01F);
		pickRandLights();
		resetButton.image.color = new Vector4(1,1,1,0);
	}

	/// <summary>
	/// Corner 0 flips itself, its right neighbour 1 and its lower neighbour 3.
	/// </summary>
	public void light00(){
		if(won == false){
			lightSwitch(0);
			lightSwitch(1);
			lightSwitch(3);
			moveAdd();
			moveTextUpdate();
			StartCoroutine("checkWin", 0.5f);
		}
	}

	public void light01(){
		if(won == false){
			lightSwitch(1);
			lightSwitch(0);
			lightSwitch(2);
			lightSwitch(4);
			moveAdd();
			moveTextUpdate();
			StartCoroutine("checkWin", 0.5f);
		}
	}

	public void light02(){
		if(won == false){
			lightSwitch(2);
			lightSwitch(1);
			lightSwitch(5);
			moveAdd();
			moveTextUpdate();
			StartCoroutine("checkWin", 0.5f);
		}
	}

	public void light03(){
		if(won == false){
			lightSwitch(3);
			lightSwitch(0);
			lightSwitch(4);
			lightSwitch(6);
			moveAdd();
			moveTextUpdate();
			StartCoroutine("checkWin", 0.5f);
		}
	}

	/// <summary>
	/// The centre flips itself and all four neighbours 1, 3, 5 and 7.
	/// </summary>
	public void light04(){
		if(won == false){
			lightSwitch(4);
			lightSwitch(1);
			lightSwitch(3);
			lightSwitch(5);
			lightSwitch(7);
			moveAdd();
			moveTextUpdate();
			StartCoroutine("checkWin", 0.5f);
		}
	}

	public void light05(){
		if(won == false){
			lightSwitch(5);
			lightSwitch(2);
			lightSwitch(4);
			lightSwitch(8);
			moveAdd();
			moveTextUpdate();
			StartCoroutine("checkWin", 0.5f);
		}
	}

	public void light06(){
		if(won == false){
			lightSwitch(6);
			lightSwitch(3);
			lightSwitch(7);
			moveAdd();
			moveTextUpdate();
			StartCoroutine("checkWin", 0.5f);
		}
	}

	public void light07(){
		if(won == false){
			lightSwitch(7);
			lightSwitch(4);
			lightSwitch(6);
			lightSwitch(8);
			moveAdd();
			moveTextUpdate();
			StartCoroutine("checkWin", 0.5f);
		}
	}

	public void light08(){
		if(won == false){
			lightSwitch(8);
			lightSwitch(5);
			lightSwitch(7);
			moveAdd();
			moveTextUpdate();
			StartCoroutine("checkWin", 0.5f);
		}
	}
}
