using UnityEngine;

public class PlayerPrefsSaveInt : MonoBehaviour {

	public string[] prefName;
	public int[] saveNum;
	bool repeat;
	
	/// <summary>
	/// Writes every pair only when no stored value is higher than its target, so progress never
	/// goes backward; prefName and saveNum must be the same length.
	/// </summary>
	public void SavePrefs() {
		CheckPrefs();
		if (repeat == false) {
			for (int i = 0; i < prefName.Length; i++) {
				PlayerPrefs.SetInt(prefName[i],saveNum[i]);
			}
		}
	}
	
	/// <summary>
	/// Each check starts over, so repeat holds only what the stored values show now.
	/// </summary>
	void CheckPrefs() {
		repeat = false;
		for (int i = 0; i < prefName.Length; i++) {
			int currentPrefsNum = PlayerPrefs.GetInt(prefName[i]);
			if (currentPrefsNum > saveNum[i]) {
				repeat = true;
			}
		}
	}
	
	/// <summary>
	/// Writes every pair unconditionally, even over higher stored values.
	/// </summary>
	public void Save() {
		for (int i = 0; i < prefName.Length; i++) {
			PlayerPrefs.SetInt(prefName[i],saveNum[i]);
		}
	}
}
