/*
 * Loads the scene named in levelToLoad on the second LevelLightOn call, unless LevelLightOff
 * cleared lit in between.
 */
using UnityEngine;

public class LevelTouch : MonoBehaviour {

	public string levelToLoad;
	bool lit;
	
	public void LevelLightOn () {
		if (!lit) {
			lit = true;
		}
		else if (lit) {
			LoadLevel();
		}
	}
	public void LevelLightOff () {
		lit = false;
	}
	
	void LoadLevel() {
		Application.LoadLevel(levelToLoad);
	}
}
