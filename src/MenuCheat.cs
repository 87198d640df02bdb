/*
 * Opens a hidden cheat menu when two buttons each reach five clicks; both counts reset on enable
 * and after the menu opens.
 */
using UnityEngine;

public class MenuCheat : MonoBehaviour {
    public GameObject button1;
    public GameObject button2;
    public GameObject cheatMenu;

    private int numButton1;
    private int numButton2;

    private bool cheatMenuOn = false;

	void OnEnable(){
	    Reset();
		HideCheat();
	}

	public void ClickButton1(){
		numButton1++;
		Debug.Log(numButton1);
	}

	public void ClickButton2(){
		numButton2++;
		Debug.Log(numButton2);
	}

	void Update(){
		// Equality, not at least: a sixth click on one button before the other reaches five keeps
		// the menu closed until OnEnable resets.
		if(numButton1 == 5 && numButton2 == 5){
			ShowCheat();
			Reset();
		}
	}

	void Reset(){
		numButton1 = 0;
		numButton2 = 0;
		Debug.Log(numButton1 + ", " + numButton2);
	}

	void ShowCheat(){
		cheatMenu.SetActive(true);
	}

	void HideCheat(){
		cheatMenu.SetActive(false);
	}
}
