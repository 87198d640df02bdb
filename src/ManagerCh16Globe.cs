/*
 * Stages the final reveal for one scene. The first camera turn shows dot1, levelProgress 6 shows
 * the arch, and 7 starts the win sequence. ShakeOff then fades the music, and LoadLevel changes
 * the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DarkTonic.MasterAudio;

public class ManagerCh16Globe : MonoBehaviour {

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
		
		switch (levelProgress)
		{ 
		// Case 6 leaves 7, so the win case fires on the very next frame with no outside call, and
		// the arch and win delays run side by side. Win plus Update take 7 to 9, and 9 is
		// reported.
		case 7:  
			StartCoroutine(Win());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 6:  
			StartCoroutine(ShowArch());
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


	
	IEnumerator ShowArch()
	{
		yield return new WaitForSeconds(archEnableTime);
		arch.SetActive(true);
		particles.SetActive(true);
	}
	
	IEnumerator Win()
	{
		// Runs before Update's increment, so the win case fires once.
		levelProgress++;
		
		yield return new WaitForSeconds(winTime);
		// After winTime only the white-out is shown; the music fade waits for ShakeOff.
		whiteOut.SetActive(true);
		StartCoroutine("ShakeOff");
		
	}
	
	
	IEnumerator ShakeOff()
	{
		yield return new WaitForSeconds(shakeTime);
		shakeOn = false;
		// Fades all playlists to volume 0 with a fade time of 13, started in the same frame as the
		// load timer.
		MasterAudio.FadeAllPlaylistsToVolume(0, 13f);
		StartCoroutine("LoadLevel");
		
	}
	
	IEnumerator LoadLevel ()
	{
		
		yield return new WaitForSeconds(loadNextLevelTime);
		
		// Loads the scene named by levelToLoad.
		Application.LoadLevel(levelToLoad);
		
	}
}
