/*
 * Writes 0 to every int preference named in prefNames. The keys stay stored rather than being
 * deleted.
 */
using UnityEngine;

public class ResetPlayerPrefs : MonoBehaviour {

	public string[] prefNames;
	
	public void ResetPrefs() {
		for (int i = 0; i < prefNames.Length; i++) {
			PlayerPrefs.SetInt(prefNames[i],0);
		}
	}
}
