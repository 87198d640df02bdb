/*
 * Level-select tile that is locked or unlocked by saved progress. Awake shows the dim or lit
 * object and sets the unlock flag, and GoToLevel5 acts only when unlocked: it whites out the
 * screen, blocks touch, fades the music and loads the galaxy3 select two seconds later.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class MenuLevel5 : MonoBehaviour {
	private bool level5;
	public GameObject dim;
	public GameObject lit;
	private int progress;
	public GameObject whiteOut;
	private GameObject easyTouchObj;
	private EasyTouch easyTouch;

	void Awake(){
		progress = PlayerPrefs.GetInt("cs_prism_allLevelProgress", 0);
		// Progress 0 to 6 keeps the tile dim; 7 or more lights it.
		if(progress < 7){
			Dim();
		} else {
			Lit();
		}
	}

	void Start(){
		easyTouchObj = GameObject.Find("EasyTouch");
		easyTouch = easyTouchObj.GetComponent<EasyTouch>();
	}

	public void GoToLevel5(){
		if(level5 == true){
			MasterAudio.PlaySound("sfx_square_unlock");
			whiteOut.GetComponent<SpriteFadeOnEnable>().deltaLerpSpeed = 1f;
			whiteOut.SetActive(true);
			easyTouch.enable = false;
			Time.timeScale = 1f;


		MasterAudio.FadeAllPlaylistsToVolume(0f, 1f);
		StartCoroutine(LoadLevel());
		}
	}

	void Lit(){
		level5 = true;
		dim.SetActive(false);
		lit.SetActive(true);
	}

	void Dim(){
		level5 = false;
		dim.SetActive(true);
		lit.SetActive(false);
	}


	IEnumerator LoadLevel(){
		yield return new WaitForSeconds(2f);
		Application.LoadLevel("levelSelect_galaxy3");
	}
}
