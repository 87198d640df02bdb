/*
 * Stages a short reveal of three dots, an arch and a win sequence. The first camera turn from its
 * start angles shows dot1. Update then acts on levelProgress values 2, 5, 7 and 9, each time
 * starting a delayed coroutine and stepping past the value so it fires once. The win coroutine
 * leads through ShakeOff to LoadLevel, which replaces the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ManagerCh15Earth : MonoBehaviour {

	public GameObject camRot;
	public float rotYStart;
	
	public GameObject camRotX;
	public float rotXStart;
	
	/// <summary>
	/// Latches after the first qualifying camera turn.
	/// </summary>
	bool rotStart = false;
	
	public GameObject camZoom;

	public float dot1EnableTime = 1f;
	public GameObject dot1;
	
	public float dot2EnableTime = 1f;
	public GameObject dot2;
	
	public float dot3EnableTime = 1f;
	public GameObject dot3;

	public float archEnableTime = 1f;
	public GameObject arch;
	public GameObject particles;
	public GameObject glyphs;
	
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
		
		// Case 2 leaves 3, so two more outside increments are needed to reach 5. Cases 5 and 7
		// leave 6 and 8, each one increment short of the next case.
		switch (levelProgress)
		{ 
		// Win's own increment plus Update's take 9 to 11, and 11 is reported.
		case 9:  
			StartCoroutine(Win());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 7:  
			StartCoroutine(ShowArch());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 5: 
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
	
	public void LevelProgressAddOne()
	{
		levelProgress++;
	}

	void Analytics_LevelProgress(int progress)
	{
		// The value is whole seconds since load, e.g. 7.6 s gives 8.
		timeSinceLoad = Mathf.RoundToInt(Time.timeSinceLevelLoad);
		string eventName = "Ch10_Progress";
		Dictionary<string, object> eventParameters = new Dictionary<string, object>();
		eventParameters.Add("Progress " + progress.ToString(), timeSinceLoad);
		UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventParameters);
		Debug.Log("Progress " + progress + " + " + timeSinceLoad);
	}

	void CamRotCheck()
	{
		// Fires when either angle moves more than 2 degrees from its start value.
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


	IEnumerator ShowArch()
	{
		yield return new WaitForSeconds(archEnableTime);
		arch.SetActive(true);
		particles.SetActive(true);
	}
	
	IEnumerator Win()
	{
		// Runs before Update's increment, so the win case cannot repeat.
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
		StartCoroutine("LoadLevel");
	}
	
	IEnumerator LoadLevel ()
	{
		
		yield return new WaitForSeconds(loadNextLevelTime);
		
		// Loads the scene named by levelToLoad once loadNextLevelTime has passed.
		Application.LoadLevel(levelToLoad);
		
	}
}
