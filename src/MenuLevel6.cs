/*
 * Menu entry for a level that unlocks with progress. Awake reads saved progress and shows the lit
 * entry at 12 or more, otherwise the dim one. GoToLevel6 only acts when lit: it plays a sound,
 * shows the white-out and disables EasyTouch input. It then restores normal time, fades all
 * playlists to silence over one second, and loads "chapter16_globe" after 2 seconds.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class MenuLevel6 : MonoBehaviour 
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

			// WaitForSeconds runs on scaled time. At timeScale 0 the LoadLevel coroutine would
			// never resume.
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
        Application.LoadLevel("chapter16_globe");
	}
}
