/*
 * Shows a rate-the-game dialog a few seconds after this object wakes, unless a saved flag says it
 * was already answered. Awake reads the flag, the Rate coroutine waits delay seconds and creates
 * the dialog, and onRatePopUpClose stores 1 for whichever of its three buttons closed it, so later
 * Awake calls skip the prompt.
 */
using UnityEngine;
using System.Collections;

public class IOSRate : MonoBehaviour {
	int rated;
	float delay = 3f;
	string rateURL = "market://details?id=com.melnomex.prism";

	// Use this for initialization
	void Awake(){
		// A missing key yields 0, so a first launch always schedules the prompt.
		rated = PlayerPrefs.GetInt("cs_prism_rate", 0);
		if(rated == 0){
			StartCoroutine(Rate());
		}
	}

	//-------------------------------------------
	#region IOS RATE
	//-------------------------------------------

	IEnumerator Rate(){		
		yield return new WaitForSeconds(delay);
		AndroidRateUsPopUp rate = AndroidRateUsPopUp.Create("Enjoying the game?", "Please rate to support, I'd really appreciate it!", rateURL);
		rate.ActionComplete += onRatePopUpClose;
	}
	private void onRatePopUpClose(AndroidDialogResult result) {
		switch(result) {
		case AndroidDialogResult.RATED:
			Debug.Log ("Rate button pressed");
			PlayerPrefs.SetInt("cs_prism_rate", 1);
			break;
		case AndroidDialogResult.REMIND:
			Debug.Log ("Remind button pressed");
			PlayerPrefs.SetInt("cs_prism_rate", 1);
			break;
		case AndroidDialogResult.DECLINED:
			Debug.Log ("Decline button pressed");
			PlayerPrefs.SetInt("cs_prism_rate", 1);
			break;
		}
		
	}
	//-------------------------------------------	
	#endregion
	//-------------------------------------------
}
