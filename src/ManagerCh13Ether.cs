/*
 * Drives a staged reveal for one scene. The first camera turn away from its starting angles shows
 * the first dot. After that, each even value of levelProgress from 2 to 48 starts a delayed
 * coroutine that switches on the next dot, the arch or the win sequence. Update checks
 * levelProgress once per frame and makes it odd right after handling a case, so each case fires
 * once. Nothing in this class moves an odd value on; that is left to callers of the public
 * LevelProgressAddOne. Each handled step reports the new value to Unity Analytics, and the win
 * path chains Win, ShakeOff and LoadLevel, ending in a scene load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ManagerCh13Ether : MonoBehaviour {

	public GameObject camRot;
	public float rotYStart;

	public GameObject camRotX;
	public float rotXStart;

	/// <summary>
	/// Latches after the first qualifying camera turn, so CamRotCheck stops being polled and
	/// ShowDot1 and its progress step run only once.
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

	public float dot11EnableTime = 1f;
	public GameObject dot11;

	public float dot12EnableTime = 1f;
	public GameObject dot12;

	public float dot13EnableTime = 1f;
	public GameObject dotswap;
	public GameObject objSwap;
	/// <summary>
	/// Objects hidden by ShowDot13 at the moment objSwap is shown; an empty array hides nothing.
	/// </summary>
	public GameObject[] objSwapOff;

	public float dot14EnableTime = 1f;
	public GameObject dot14;

	public float dot15EnableTime = 1f;
	public GameObject dot15;

	public float dot16EnableTime = 1f;
	public GameObject dot16;

	public float dot17EnableTime = 1f;
	public GameObject dot17;
	public GameObject dotBot;

	public float dot18EnableTime = 1f;
	public GameObject dot18;
	public GameObject dotBot2;

	public float dot19EnableTime = 1f;
	public GameObject dot19;

	public float dot20EnableTime = 1f;
	public GameObject dot20;

	public float dot21EnableTime = 1f;
	public GameObject dot21;

	public float dot22EnableTime = 1f;
	public GameObject dot22;

	public float dot23EnableTime = 1f;
	public GameObject dot23;

	public float archEnableTime = 1f;
	public GameObject arch;
	public GameObject particles;
	public GameObject glyphs;

	/// <summary>
	/// Current step, serialized, so its Inspector value is where it starts. Update acts only on the
	/// even values 2 to 48; odd values wait for an outside call to LevelProgressAddOne.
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
	/// <summary>
	/// Cleared by ShakeOff once shakeTime has passed after the win delay.
	/// </summary>
	public bool shakeOn;

	public float loadNextLevelTime;
	public string levelToLoad;

	public GameObject whiteOut;

	/// <summary>
	/// Seconds since the scene loaded, rounded to a whole number and refreshed by each analytics
	/// report.
	/// </summary>
	float timeSinceLoad;

	// Use this for initialization
	void Start () {
		// Caches the ScreenShake component of camShake, so camShake has to be assigned in the
		// Inspector for Start to succeed.
		screenShake = camShake.GetComponent<ScreenShake >();	
	}
	
	// Update is called once per frame
	void Update () {

		// Polls for the first camera turn every frame until it is seen.
		if (rotStart == false)
		{
			CamRotCheck();
		}

		// Each handled case starts its coroutine and then makes the value odd, so on the next
		// frame the switch falls to default and the coroutine is not started again. Example: at 2,
		// ShowDot2 starts, progress becomes 3, and "Progress 3" is reported.
		switch (levelProgress)
		{ 
		// Win raises levelProgress itself before its first yield, so 48 becomes 49 inside
		// StartCoroutine. LevelProgressAddOne then makes it 50, which is reported, and since no
		// case matches 50 the win sequence starts only once.
		case 48:  
			StartCoroutine(Win());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 46:  
			StartCoroutine(ShowArch());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		// Cases 2 to 44 map to dots by N/2 + 1; for example, 44 shows dot23 and 4 shows dot3.
		case 44: 
			StartCoroutine(ShowDot23());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 42: 
			StartCoroutine(ShowDot22());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;	
		case 40: 
			StartCoroutine(ShowDot21());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;		
		case 38: 
			StartCoroutine(ShowDot20());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;			
		case 36: 
			StartCoroutine(ShowDot19());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;	
		case 34: 
			StartCoroutine(ShowDot18());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 32: 
			StartCoroutine(ShowDot17());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 30: 
			StartCoroutine(ShowDot16());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 28: 
			StartCoroutine(ShowDot15());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 26: 
			StartCoroutine(ShowDot14());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		// Step 24 runs the swap in ShowDot13 rather than revealing a single numbered dot.
		case 24: 
			StartCoroutine(ShowDot13());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 22: 
			StartCoroutine(ShowDot12());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 20: 
			StartCoroutine(ShowDot11());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 18: 
			StartCoroutine(ShowDot10());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 16: 
			StartCoroutine(ShowDot9());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 14: 
			StartCoroutine(ShowDot8());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 12: 
			StartCoroutine(ShowDot7());
			LevelProgressAddOne();
			Analytics_LevelProgress(levelProgress);
			break;
		case 10: 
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
	/// Being public, it can be called from outside this class; here it is called only from Update
	/// and CamRotCheck.
	/// </summary>
	public void LevelProgressAddOne()
	{
		levelProgress++;
	}

	/// <summary>
	/// Sends one custom event with a single parameter, whose key embeds the progress number and
	/// whose value is the rounded time since load. For example, at 12.4 s the key is "Progress 3"
	/// and the value is 12. It is called after the increment, so the reported value is the case
	/// value + 1, or + 2 for Win. The step made by CamRotCheck is not reported.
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

	/// <summary>
	/// Fires once the Y angle of camRot or the X angle of camRotX moves more than 2 degrees from
	/// its start value. With rotYStart 30, it fires above 32 or below 28. Because eulerAngles reads
	/// 0 to 360, a small turn below a start of 0 reads near 360 and also fires.
	/// </summary>
	void CamRotCheck()
	{
		if (camRot.transform.eulerAngles.y >  rotYStart + 2f || camRot.transform.eulerAngles.y <  rotYStart - 2f  
		    || camRotX.transform.eulerAngles.x >  rotXStart + 2f ||  camRotX.transform.eulerAngles.x <  rotXStart - 2f )
		{
			rotStart = true;
			// Adds one to the starting value, e.g. 0 to 1; reaching the first case at 2 still
			// needs another increment from outside.
			StartCoroutine(ShowDot1());
			LevelProgressAddOne();
		}
	}
	
	IEnumerator ShowDot1()
	{

		// Each ShowDot coroutine waits its own EnableTime in scaled game time before activating
		// its object, so each step's delay is set independently.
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
	
	IEnumerator ShowDot11()
	{
		yield return new WaitForSeconds(dot11EnableTime);
		dot11.SetActive(true);
	}
	
	IEnumerator ShowDot12()
	{
		yield return new WaitForSeconds(dot12EnableTime);
		dot12.SetActive(true);
	}
	
	IEnumerator ShowDot13()
	{
	
		yield return new WaitForSeconds(dot13EnableTime);
		// After the delay, dotswap and objSwap are shown and then each object in objSwapOff is
		// hidden. A null entry throws and stops the remaining hides.
		dotswap.SetActive(true);

		objSwap.SetActive(true);
		for (int i = 0; i < objSwapOff.Length; i++)
		{
			objSwapOff[i].SetActive(false);

		}
	}
	
	IEnumerator ShowDot14()
	{
		yield return new WaitForSeconds(dot14EnableTime);
		dot14.SetActive(true);
	}
	
	IEnumerator ShowDot15()
	{
		
		yield return new WaitForSeconds(dot15EnableTime);
		dot15.SetActive(true);
	}
	
	IEnumerator ShowDot16()
	{

		yield return new WaitForSeconds(dot16EnableTime);
		dot16.SetActive(true);
	}
	
	IEnumerator ShowDot17()
	{
		yield return new WaitForSeconds(dot17EnableTime);
		dot17.SetActive(true);
		// Step 32 also shows dotBot alongside dot17.
		dotBot.SetActive(true);
	}
	
	IEnumerator ShowDot18()
	{
		yield return new WaitForSeconds(dot18EnableTime);
		dot18.SetActive(true);
		// Step 34 also shows dotBot2 alongside dot18.
		dotBot2.SetActive(true);
	}
	
	IEnumerator ShowDot19()
	{
		yield return new WaitForSeconds(dot19EnableTime);
		dot19.SetActive(true);
	}
	
	IEnumerator ShowDot20()
	{
		yield return new WaitForSeconds(dot20EnableTime);
		dot20.SetActive(true);
	}

	IEnumerator ShowDot21()
	{
		yield return new WaitForSeconds(dot21EnableTime);
		dot21.SetActive(true);
	}
	IEnumerator ShowDot22()
	{
		yield return new WaitForSeconds(dot22EnableTime);
		dot22.SetActive(true);
	}
	
	IEnumerator ShowDot23()
	{
		yield return new WaitForSeconds(dot23EnableTime);
		dot23.SetActive(true);
	}

	IEnumerator ShowArch()
	{
		yield return new WaitForSeconds(archEnableTime);
		arch.SetActive(true);
		// The particles switch on in the same frame as the arch.
		particles.SetActive(true);
	}

	IEnumerator Win()
	{
		// This runs synchronously inside StartCoroutine, before Update's own increment, and is
		// what carries progress past the win case.
		levelProgress++;
		
		yield return new WaitForSeconds(winTime);
		// Requires a FlareScaleOn component on flare.
		flare.GetComponent<FlareScaleOn>().StartFlare();
		whiteOut.SetActive(true);
		// Started by name, so renaming ShakeOff breaks this call at run time without a compile
		// error.
		StartCoroutine("ShakeOff");
		
		// Fades every MasterAudio playlist to volume 0 with a fade time of 2, in the same frame as
		// the flare and white-out.
		DarkTonic.MasterAudio.MasterAudio.FadeAllPlaylistsToVolume(0, 2f);
	}
	
	
	IEnumerator ShakeOff()
	{
		yield return new WaitForSeconds(shakeTime);
		shakeOn = false;
		// LoadLevel is also started by name. The scene change therefore comes winTime + shakeTime
		// + loadNextLevelTime after the win case.
		StartCoroutine("LoadLevel");
	}

	IEnumerator LoadLevel ()
	{

		yield return new WaitForSeconds(loadNextLevelTime);
		
		// Replaces the current scene with the one named by levelToLoad, which has to be in the
		// build settings.
		Application.LoadLevel(levelToLoad);
		
	}
}
