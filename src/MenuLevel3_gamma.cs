/*
 * Whites out the screen, blocks touch, fades the music out over a second and loads the galaxy1
 * gamma level select two seconds later.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class MenuLevel3_gamma : MonoBehaviour {
	public GameObject whiteOut;
	private GameObject easyTouchObj;
	private EasyTouch easyTouch;

	void Start(){
		easyTouchObj = GameObject.Find("EasyTouch");
		easyTouch = easyTouchObj.GetComponent<EasyTouch>();
	}

	public void GoToLevel3(){
			whiteOut.GetComponent<SpriteFadeOnEnable>().deltaLerpSpeed = 1f;
			whiteOut.SetActive(true);
			easyTouch.enable = false;
			// WaitForSeconds runs on scaled time, so timeScale must be 1 for the load to fire.
			Time.timeScale = 1f;


		MasterAudio.FadeAllPlaylistsToVolume(0f, 1f);
		StartCoroutine(LoadLevel());
	}


	IEnumerator LoadLevel(){
		yield return new WaitForSeconds(2f);
		Application.LoadLevel("levelSelect_galaxy1_gamma");
	}
}
