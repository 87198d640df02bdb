/*
 * Stores the inspector-set level number as an int under the key in currentLevel when
 * SaveCurrentLevel is called.
 */
using UnityEngine;

public class PlayerPrefsCurrentLevel : MonoBehaviour {

	public int level;
	public string currentLevel = "cs_prism_galaxy01CurrentLevel";
	
	public void SaveCurrentLevel() {
		PlayerPrefs.SetInt(currentLevel, level);
	}
}
