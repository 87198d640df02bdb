using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine.Analytics;

/// <summary>
/// Each case in Update advances levelProgress itself by calling LevelProgressAddOne, so it runs
/// once. Every change of levelProgress through that method is also sent to analytics.
/// </summary>
public class ManagerCh7Water : MonoBehaviour {

	public GameObject camRot;	//camera rotate in the world
	public float rotYStart; // camera rotate in Y starting value
	public GameObject camRotX;	//camera rotate in the World in X
	public float rotXStart; 	//starting camRotX LocalRotation
	private bool rotStart;	//camRots have started
	public GameObject camZoom;	//camera zoom local position
	public float camMoveTopAnimTime;
	
	//cube 1 /////////////////////////////////////////////
	public float topDotEnableTime = 1;	//wait time before topDot1 is enabled
	public GameObject topDot1;
	public GameObject face1;
	/// <summary>
	/// A second face switched on together with face1. Each cube from 1 to 6 has a matching "b"
	/// face.
	/// </summary>
	public GameObject face1b;
	//END cube 1 /////////////////////////////////////////////
	
	//cube 2 /////////////////////////////////////////////
	public float topDot2EnableTime = 1;	//wait time before topDot2 is enabled
	public GameObject topDot2;
	public GameObject face2;
	public GameObject face2b;
	//END cube 2 ////////////////////////////////////////////
	
	//cube 3 /////////////////////////////////////////////
	public float topDot3EnableTime = 1;	//wait time before topDot3 is enabled
	public GameObject topDot3;
	public GameObject face3;
	public GameObject face3b;
	//END cube 3 ////////////////////////////////////////////
	
	//cube 4 /////////////////////////////////////////////
	public float topDot4EnableTime = 1;	//wait time before topDot4 is enabled
	public GameObject topDot4;
	public GameObject face4;
	public GameObject face4b;
	//END cube 4 ////////////////////////////////////////////

	//cube 5 /////////////////////////////////////////////
	public float topDot5EnableTime = 1;	//wait time before topDot5 is enabled
	public GameObject topDot5;
	public GameObject face5;
	public GameObject face5b;
	//END cube 5 ////////////////////////////////////////////

	//cube 6 /////////////////////////////////////////////
	public float topDot6EnableTime = 1;	//wait time before topDot6 is enabled
	public GameObject topDot6;
	public GameObject face6;
	public GameObject face6b;
	//END cube 6 ////////////////////////////////////////////

	//next Dots
	public float next7EnableTime = 1;
	public GameObject dot7;

	public float next8EnableTime = 1;
	public GameObject dot8;

	public float archEnableTime = 1;
	public GameObject arch;
	public GameObject particles;
	public GameObject glyphs;
	

	//variables for lock2 and Show four gameObjs and moveup pyramids
	public int levelProgress;
	public GameObject cam;
	

	public float winTime; //time to wait until win level to load next level
	public GameObject flare;
	public GameObject camShake;
	private ScreenShake screenShake;
	public float shakeAmt;
	public float shakeTime;
	private float currentTime;
	public bool shakeOn; //for the Shake On/Off Coroutine
	public float loadNextLevelTime; //delay time before loading the next level
	public string levelToLoad; //the next level to load 
	public GameObject whiteOut; //to fade out the screen

	private float timeSinceLoad;
	
	void Start () {
		
		screenShake = camShake.GetComponent<ScreenShake>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!rotStart)
		{CamRotCheck();}
		
		// The odd values skipped between cases, such as 2, 3 and 5, wait for LevelProgressAddOne
		// from other objects. Each case's own call moves past its value within the same frame.
		switch(levelProgress)
		{
		// Two cubes start together, each on its own delay.
		case 1:			
			StartCoroutine(ShowTopDot2());
			StartCoroutine(ShowTopDot3());
			LevelProgressAddOne();
			break;
		case 4:
			StartCoroutine(ShowTopDot4());
			LevelProgressAddOne();
			break;
		case 6:
			StartCoroutine(ShowTopDot5());
			StartCoroutine(ShowTopDot6());
			LevelProgressAddOne();

			break;
		case 9:
			StartCoroutine(ShowNext7());
			LevelProgressAddOne();
			break;
		case 11:
			StartCoroutine(ShowNext8());
			LevelProgressAddOne();
			break;
		case 13:
			StartCoroutine(ShowArch());
			LevelProgressAddOne();
			break;
		// Win raises levelProgress from 15 to 16 before its first yield, so this case runs once.
		// The analytics call is made directly because Win does not go through LevelProgressAddOne.
		case 15:
			StartCoroutine(Win());
			// Reports 16, because the Win coroutine has already raised the value while
			// StartCoroutine ran.
			Analytics_LevelProgress(levelProgress);
			break;
		}
	}

	/// <summary>
	/// The analytics report is sent after the increment, so it carries the new value.
	/// </summary>
	public void LevelProgressAddOne()
	{levelProgress += 1;
		Analytics_LevelProgress(levelProgress);
	}


	void Analytics_LevelProgress(int progress)
	{
		// Whole seconds since the level loaded. For example, 12.6 s is sent as 13.
		timeSinceLoad = Mathf.RoundToInt(Time.timeSinceLevelLoad);
		
		string eventName = "Ch4_Progress";
		
		var eventData = new Dictionary<string, object>();
		
		// The progress number is part of the key. Each event therefore carries one key, such as
		// "Progress 3", holding the seconds.
		eventData.Add("Progress " + progress.ToString(), timeSinceLoad);
		
		// Sent under a fixed event name, whichever chapter this is.
		Analytics.CustomEvent(eventName, eventData);
		
		Debug.Log("Progress " + progress + " + " + timeSinceLoad);
	}
	
	private void CamRotCheck()
	{
		if(camRot.transform.eulerAngles.y > (rotYStart + 2) ||
		   camRot.transform.eulerAngles.y < (rotYStart -2) ||
		   camRotX.transform.eulerAngles.x > (rotXStart + 2) ||
		   camRotX.transform.eulerAngles.x < rotXStart -2)
		{
			StartCoroutine(ShowTopDot1());
			rotStart = true;
		}
	}
	
	//top Face group .................................................................................
	private IEnumerator ShowTopDot1()
	{
		yield return new WaitForSeconds(camMoveTopAnimTime);
		topDot1.SetActive(true);
		face1.SetActive(true);
		face1b.SetActive(true);
	}
	
	private IEnumerator ShowTopDot2()
	{	
		yield return new WaitForSeconds(topDot2EnableTime);
		
		topDot2.SetActive(true);
		face2.SetActive(true);
		face2b.SetActive(true);
	}
	
	private IEnumerator ShowTopDot3()
	{
		yield return new WaitForSeconds(topDot3EnableTime);
		
		topDot3.SetActive(true);
		face3.SetActive(true);
		face3b.SetActive(true);
	}
	
	private IEnumerator ShowTopDot4()
	{
		yield return new WaitForSeconds(topDot4EnableTime);
		
		topDot4.SetActive(true);
		face4.SetActive(true);
		face4b.SetActive(true);
	}

	private IEnumerator ShowTopDot5()
	{
		yield return new WaitForSeconds(topDot5EnableTime);
		
		topDot5.SetActive(true);
		face5.SetActive(true);
		face5b.SetActive(true);
	}

	private IEnumerator ShowTopDot6()
	{
		yield return new WaitForSeconds(topDot6EnableTime);
		
		topDot6.SetActive(true);
		face6.SetActive(true);
		face6b.SetActive(true);
	}

	private IEnumerator ShowNext7()
	{
		yield return new WaitForSeconds(next7EnableTime);

		dot7.SetActive(true);
	}

	private IEnumerator ShowNext8()
	{
		yield return new WaitForSeconds(next8EnableTime);

		dot8.SetActive(true);
		arch.SetActive(true);
		particles.SetActive(true);
	}

	/// <summary>
	/// Only the wait runs. No object is shown afterwards.
	/// </summary>
	private IEnumerator ShowArch()
	{
		yield return new WaitForSeconds(archEnableTime);
	}
	
	private IEnumerator Win()
	{	
		levelProgress +=1;
		yield return new WaitForSeconds(winTime);
		flare.GetComponent<FlareScaleOn>().StartFlare();
		currentTime = Time.time;
		shakeOn = true;
		whiteOut.SetActive(true);
		StartCoroutine("ShakeOff");
		// Fades every Master Audio playlist to volume 0 over 2 seconds, so no playlist reference
		// is needed here.
		MasterAudio.FadeAllPlaylistsToVolume(0,2);
	}
	
	//Turn of the screen shake
	private IEnumerator ShakeOff()
	{
		yield return new WaitForSeconds(shakeTime);
		shakeOn = false;
		StartCoroutine("LoadLevel");
	}
	
	
	//Shake the camera
	void LateUpdate()
	{
		if(shakeOn){
			
			// Elapsed seconds are multiplied by shakeTime and clamped to 0 to 1 by SmoothStep. For
			// example, with shakeTime 2, 0.25 s gives 0.5.
			float percentComplete = (Time.time - currentTime) * shakeTime;
			float damper = Mathf.SmoothStep (0.0f, 1.0f, Mathf.SmoothStep(0.0f, 1.0f, Mathf.SmoothStep(0.0f, 1.0f, percentComplete)));	
			
			float shakeAmount = Mathf.Lerp (0, shakeAmt, damper);	
			screenShake.Shake (shakeAmount);
		}
	}
	
	private IEnumerator LoadLevel()
	{
		yield return new WaitForSeconds(loadNextLevelTime);
		// Loads by scene name after shakeTime plus loadNextLevelTime from the flare.
		Application.LoadLevel(levelToLoad);
	}

}
