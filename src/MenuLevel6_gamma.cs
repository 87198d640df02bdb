/*
 * Shows a level entry as dim or lit from saved progress, with 12 or more meaning lit. GoToLevel6
 * only acts when lit: it plays the unlock sound, shows the white-out and turns off EasyTouch. It
 * then sets normal time and fades all playlists out over one second. Two seconds later it loads
 * "chapter16_globe_gamma".
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class MenuLevel6_gamma : MonoBehaviour 
{
	bool level6;
	public GameObject dim;
	public GameObject lit;
	private int progress;
	public GameObject whiteOut;

	GameObject easyTouchObj;
    EasyTouch easyTouch;

	private void Awake ()	
	{
		progress = PlayerPrefs.GetInt("cs_prism_allLevelProgress", 0);

		if (progress < 12)	{   Dim();	}
        else				{   Lit();  }

	}


	private void Start ()
	{
		easyTouchObj = GameObject.Find("EasyTouch");
		easyTouch = easyTouchObj.GetComponent<EasyTouch> ();
	}

	public void GoToLevel6 ()	
	{
		if (level6)	
		{
			MasterAudio.PlaySound("sfx_square_unlock");
			
			whiteOut.GetComponent<SpriteFadeOnEnable>().deltaLerpSpeed = 1f;
			whiteOut.SetActive(true);
			easyTouch.enable = false;
			
			// Resets timeScale to 1 because the 2-second WaitForSeconds counts scaled time. At
			// timeScale 0 the load would never happen.
			Time.timeScale = 1f;
			MasterAudio.FadeAllPlaylistsToVolume(0f, 1f);
			StartCoroutine(LoadLevel());
		}
	}

	void Lit ()	
	{
		level6 = true;
		dim.SetActive(false);
		lit.SetActive(true);
	}

	void Dim ()	
	{
		level6 = false;
		dim.SetActive(true);
		lit.SetActive(false);
	}

	IEnumerator LoadLevel ()
	{		
		yield return new WaitForSeconds(2f);
        Application.LoadLevel("chapter16_globe_gamma");
	}
}
