/*
 * Cheat panel that picks a level number from 0 to 13, starting from the saved progress, then saves
 * that number as progress and loads the scene it maps to. The minus and plus buttons clamp the
 * number and refresh the label. Go writes PlayerPrefs before loading, so scenes that read that key
 * see the new value.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuCheatLevel : MonoBehaviour {
    public Text text;
    private int level;
    private int maxLevel = 13;

	void OnEnable() {
		// Opening the panel again re-reads saved progress and drops any unsaved stepping.
		level = PlayerPrefs.GetInt("cs_prism_allLevelProgress", 0);
		UpdateText(level);
		
	}
	
	public void CheatLevelMinus(){
		if(level > 0){
			level--;
			UpdateText(level);
		}
	}

	public void CheatLevelAdd(){
		// maxLevel matches the highest case in GoToLevel.
		if(level < maxLevel){
			level++;
			UpdateText(level);
		}
	}

	public void CheatLevelGo(){
		PlayerPrefs.SetInt("cs_prism_allLevelProgress", level);
		GoToLevel(level);
	}

	void GoToLevel(int level){
		// Scene names are not numbered like the levels; for example, level 3 loads
		// chapter5_air_v02. Level 0 and any other unmatched value fall to the title scene.
		switch(level){
            case 13:
            Application.LoadLevel("chapter16_globe");
            break;

            case 12:
            Application.LoadLevel("chapter15_earth");
            break;

            case 11:
            Application.LoadLevel("chapter14_fire");
            break;

            case 10:
            Application.LoadLevel("chapter13_ether");
            break;

            case 9:
            Application.LoadLevel("chapter12_water");
            break;

            case 8:
            Application.LoadLevel("chapter11_air");
            break;

            case 7:
            Application.LoadLevel("chapter10_earth");
            break;

            case 6:
            Application.LoadLevel("chapter9_fire_v3");
            break;

            case 5:
            Application.LoadLevel("chapter8_ether");
            break;

            case 4:
            Application.LoadLevel("chapter7_water");
            break;

            case 3:
            Application.LoadLevel("chapter5_air_v02");
            break;

            case 2:
            Application.LoadLevel("chapter3_earth_v02");
            break;

            case 1:
            Application.LoadLevel("chapter1_fire_v02");
            break;
        
            default:
            Application.LoadLevel("prism_title");
            break;
		} 
	}

	void UpdateText(int num){
		text.text = num.ToString();
	}
}
