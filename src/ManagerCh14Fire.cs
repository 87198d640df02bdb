/*
 * Reveals ten dots, an arch and a win sequence in stages keyed on levelProgress. The first camera
 * turn from its start angles shows dot1. Update then reacts to specific values by starting a
 * delayed coroutine and stepping one past that value, so each case fires once. The handled values
 * are 2, 4, 6, 8, 13, 18, 23, 25, 27, 29 and 31, so some steps need several outside calls to
 * LevelProgressAddOne. The win case chains Win, ShakeOff and LoadLevel and ends with a scene load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ManagerCh14Fire : MonoBehaviour {

	public GameObject camRot;
	public float rotYStart;

	public GameObject camRotX;
	public float rotXStart;

	/// <summary>
	/// Latches after the first qualifying camera turn, so ShowDot1 and its progress step run once.
	/// </summary>
	bool rotStart = false;

	public GameObject camZoom;
	
	public float dot1EnableTime = 1f;
	public GameObject dot1;
	
	public float dot2EnableTime = 1f;
	public GameObject dot2;
	
	public float dot3EnableTime = 1f;
	public GameObject dot3;
	
	public float dot4EnableTime = 1f;
	public GameObject dot4;
	
	public float dot5EnableTime = 1f;
	public GameObject dot5;
	
	public float dot6EnableTime = 1f;
	public GameObject dot6;
	
	public float dot7EnableTime = 1f;
	public GameObject dot7;
	
	public float dot8EnableTime = 1f;
	public GameObject dot8;
	
	public float dot9EnableTime = 1f;
	public GameObject dot9;
	
	public float dot10EnableTime = 1f;
	public GameObject dot10;
	
	public float archEnableTime = 1f;
	public GameObject arch;
	public GameObject particles;
	public GameObject glyphs;
	
	/// <summary>
	/// Current step, starting from its Inspector value; only the listed case values trigger
	/// anything.
	/// </summary>
	public int levelProgress;
	public GameObject cam;
	public float winTime;
	public GameObject flare;
	public GameObject camShake;
	ScreenShake screenShake;
	public float shakeAmt;
	public float shakeTime;
	float currentTime;
	public bool shakeOn;
	
	public float loadNextLevelTime;
	public string levelToLoad;
	
	public GameObject whiteOut;

	float timeSinceLoad;

	// Use this for initialization
	void Start () {
		screenShake = camShake.GetComponent<ScreenShake >();	
	}
	
	// Update is called once per frame
	void Update () {
		
		if (rotStart == false)
		{
			CamRotCheck();
		}
		
		// Example of a wide gap: case 8 leaves 9, and only after four more outside increments does
		// 13 start ShowDot6.
		switch (levelProgress)
		{ 
		// Win adds one before its first yield and Update adds another, so 31 becomes 33, which is
		// reported and matches no case.
		case 31:  
			StartCoroutine(Win());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 29:  
			StartCoroutine(ShowArch());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;	
		case 27: 
			StartCoroutine(ShowDot10());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;		
		case 25: 
			StartCoroutine(ShowDot9());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;	
		case 23: 
			StartCoroutine(ShowDot8());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 18: 
			StartCoroutine(ShowDot7());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 13: 
			StartCoroutine(ShowDot6());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 8: 
			StartCoroutine(ShowDot5());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 6: 
			StartCoroutine(ShowDot4());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 4: 
			StartCoroutine(ShowDot3());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 2: 
			StartCoroutine(ShowDot2());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		default:
			break;
			
		}
	}
	
	/// <summary>
	/// Public, so it can advance progress from outside; inside this class only Update and
	/// CamRotCheck call it.
	/// </summary>
	public void LevelProgressAddOne()
	{
		levelProgress++;
	}

	/// <summary>
	/// Reports key "Progress N" with the rounded seconds since load, e.g. "Progress 9" with 40.
	/// </summary>
	void Analytics_LevelProgress(int progress)
	{
		timeSinceLoad = Mathf.RoundToInt(Time.timeSinceLevelLoad);
		string eventName = "Ch10_Progress";
		Dictionary<string, object> eventParameters = new Dictionary<string, object>();
		eventParameters.Add("Progress " + progress.ToString(), timeSinceLoad);
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventParameters);
		Debug.Log("Progress " + progress + " + " + timeSinceLoad);
	}
	
	void CamRotCheck()
	{
		// Fires once either angle moves more than 2 degrees from its start value; eulerAngles
		// reads 0 to 360, so turning below a start of 0 reads near 360.
		if (camRot.transform.eulerAngles.y >  rotYStart + 2f || camRot.transform.eulerAngles.y <  rotYStart - 2f  
		    || camRotX.transform.eulerAngles.x >  rotXStart + 2f ||  camRotX.transform.eulerAngles.x <  rotXStart - 2f )
		{
			rotStart = true;
			StartCoroutine(ShowDot1());
			LevelProgressAddOne();
		}
	}
	
	IEnumerator ShowDot1()
	{
		
		// Started only from CamRotCheck; the delay uses scaled game time.
		yield return new WaitForSeconds(dot1EnableTime);
		dot1.SetActive(true);
	}
	
	IEnumerator ShowDot2()
	{
		yield return new WaitForSeconds(dot2EnableTime);
		dot2.SetActive(true);
		
	}
	
	
	IEnumerator ShowDot3()
	{
		yield return new WaitForSeconds(dot3EnableTime);
		dot3.SetActive(true);
	}
	
	IEnumerator ShowDot4()
	{
		yield return new WaitForSeconds(dot4EnableTime);
		dot4.SetActive(true);
	}
	
	IEnumerator ShowDot5()
	{
		yield return new WaitForSeconds(dot5EnableTime);
		dot5.SetActive(true);
	}
	
	IEnumerator ShowDot6()
	{
		yield return new WaitForSeconds(dot6EnableTime);
		dot6.SetActive(true);
	}
	
	IEnumerator ShowDot7()
	{
		yield return new WaitForSeconds(dot7EnableTime);
		dot7.SetActive(true);
	}
	
	IEnumerator ShowDot8()
	{
		yield return new WaitForSeconds(dot8EnableTime);
		dot8.SetActive(true);
	}
	IEnumerator ShowDot9()
	{
		yield return new WaitForSeconds(dot9EnableTime);
		dot9.SetActive(true);
	}
	
	IEnumerator ShowDot10()
	{
		yield return new WaitForSeconds(dot10EnableTime);
		dot10.SetActive(true);
	}

	IEnumerator ShowArch()
	{
		yield return new WaitForSeconds(archEnableTime);
		arch.SetActive(true);
		particles.SetActive(true);
	}

	IEnumerator Win()
	{
		// Runs before Update's own increment, carrying progress past the win case.
		levelProgress++;
		
		yield return new WaitForSeconds(winTime);
		flare.GetComponent<FlareScaleOn>().StartFlare();
		whiteOut.SetActive(true);
		// Started by name, so renaming ShakeOff breaks this call at run time.
		StartCoroutine("ShakeOff");
		
		// Fades all MasterAudio playlists to volume 0 with a fade time of 2.
		DarkTonic.MasterAudio.MasterAudio.FadeAllPlaylistsToVolume(0, 2f);
	}
	
	
	IEnumerator ShakeOff()
	{
		yield return new WaitForSeconds(shakeTime);
		shakeOn = false;
		// Clears shakeOn and starts the final wait before the scene load.
		StartCoroutine("LoadLevel");
	}
	
	IEnumerator LoadLevel ()
	{
		
		yield return new WaitForSeconds(loadNextLevelTime);
		
		// Loads the scene named by levelToLoad.
		Application.LoadLevel(levelToLoad);
		
	}

}
