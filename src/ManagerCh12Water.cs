/*
 * Runs a shorter staged reveal from a progress counter. Turning either camera rig schedules locks
 * 1 and 2 and adds one to levelProgress, then Update reacts at 19, 22, 24, 31, 33 and 35. Each
 * handled case increments the counter itself and logs the new value, while the long gaps between
 * them are covered by LevelProgressAddOne or writes to the public field. The final lock at 31
 * appears at once; the other reveals wait their own delays, and 35 starts the flare, fade and
 * scene-load chain.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class ManagerCh12Water : MonoBehaviour {

	public GameObject camRot;
	public float rotYStart;
	public GameObject camRotX;
	public float rotXStart;

	/// <summary>
	/// Set once CamRotCheck fires, so locks 1 and 2 are scheduled once per scene load.
	/// </summary>
	private bool rotStart;

	public GameObject camZoom;

	public float lockEnableTime = 1f;
	public GameObject lock1;
	public float lock2EnableTime = 1f;
	public GameObject lock2;
	public float lock3EnableTime = 1f;
	public GameObject lock3;
	public float dot1EnableTime = 1f;
	public GameObject dot1;
	public float dot2EnableTime = 1f;
	public GameObject dot2;
	public float dot3EnableTime = 1f;
	public GameObject dot3;
	public GameObject dot4;
	public GameObject finalLock;
	public GameObject crystal;
	public float archEnableTime = 1f;
	public GameObject arch;
	public GameObject particles;

	public GameObject glyphs;
	public int levelProgress;
	public GameObject cam;
	public float winTime;
	public GameObject flare;

	public GameObject camShake;
	private ScreenShake screenShake;
	public float shakeAmt;
	public float shakeTime;
	private float currentTime;
	public bool shakeOn;

	public float loadNextLevelTime;
	public string levelToLoad;

	public GameObject whiteOut;

	float timeSinceLoad;

	// Use this for initialization
	void Start () {
		screenShake = camShake.GetComponent<ScreenShake> ();
	}

	// Update is called once per frame
	void Update () {
		//if cambottax is no longer at set value it is called
		if(rotStart == false)
			CamRotCheck ();

		switch (levelProgress) 
		{
		case 19:
			StartCoroutine (ShowDot1 ());
			// Dots 1 and 2 start together, each on its own delay, so they can appear at different
			// times.
			StartCoroutine (ShowDot2 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 22:
			StartCoroutine (ShowLock3 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 24:
			StartCoroutine (ShowDot3 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 31:
			// Called directly rather than as a coroutine, so the final lock appears in the same
			// frame the counter reaches 31.
			ShowFinalLock ();
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 33:
			StartCoroutine (ShowArch ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 35:
			StartCoroutine (Win ());
			// Win adds one before its first yield and this adds another, so the event reports 37.
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		}
	}

	public void LevelProgressAddOne()
	{
		levelProgress += 1;
	}

	void Analytics_LevelProgress(int progress)
	{
		timeSinceLoad = Mathf.RoundToInt (Time.timeSinceLevelLoad);

		string sEventName = "Ch7_Progress";
		Dictionary<string, object> evntParameters = new Dictionary<string, object> ();
		evntParameters.Add ("Progress " + progress.ToString (), timeSinceLoad);
		Analytics.CustomEvent (sEventName, evntParameters);
		Debug.Log ("Progress " + progress + " + " + timeSinceLoad);
	}

	void CamRotCheck()
	{
		if (camRot.transform.eulerAngles.y > rotYStart + 2 ||
			camRot.transform.eulerAngles.y < rotYStart - 2 ||
			camRotX.transform.eulerAngles.x > rotXStart + 2 ||
			camRotX.transform.eulerAngles.x < rotXStart - 2) 
		{
			// Both locks are scheduled together, with lockEnableTime and lock2EnableTime both
			// measured from this frame.
			StartCoroutine (ShowLock1 ());
			StartCoroutine (ShowLock2 ());
			rotStart = true;
			LevelProgressAddOne ();
		}
	}

	IEnumerator ShowLock1()
	{
		yield return new WaitForSeconds (lockEnableTime);
		lock1.SetActive (true);
	}

	IEnumerator ShowLock2()
	{
		yield return new WaitForSeconds (lock2EnableTime);
		lock2.SetActive (true);
	}

	IEnumerator ShowLock3()
	{
		yield return new WaitForSeconds (lock3EnableTime);
		lock3.SetActive (true);
	}

	IEnumerator ShowDot1()
	{
		yield return new WaitForSeconds (dot1EnableTime);
		dot1.SetActive (true);
	}

	IEnumerator ShowDot2()
	{
		yield return new WaitForSeconds (dot2EnableTime);
		dot2.SetActive (true);
	}

	IEnumerator ShowDot3()
	{
		yield return new WaitForSeconds (dot3EnableTime);
		dot3.SetActive (true);
		// dot4 has no delay of its own; it appears with dot3 after dot3EnableTime.
		dot4.SetActive (true);
	}

	void ShowFinalLock()
	{
			finalLock.SetActive (true);
	}

	IEnumerator ShowArch()
	{
		yield return new WaitForSeconds (archEnableTime);
		// The crystal animation starts in the same frame the arch and particles appear, after
		// archEnableTime.
		crystal.GetComponent<RunAnimation> ().RunAnim ();
		arch.SetActive (true);
		particles.SetActive (true);
	}

	IEnumerator Win()
	{
		levelProgress += 1;
		yield return new WaitForSeconds (winTime);
		flare.GetComponent<FlareScaleOn> ().StartFlare ();
		whiteOut.SetActive (true);
		StartCoroutine("ShakeOff");
		DarkTonic.MasterAudio.MasterAudio.FadeAllPlaylistsToVolume (0, 2);
	}

	IEnumerator ShakeOff() {
		// The scene changes winTime + shakeTime + loadNextLevelTime after case 35, e.g. 1 + 2 + 3
		// = 6 seconds.
		yield return new WaitForSeconds( shakeTime);
		shakeOn = false;
		StartCoroutine ("LoadLevel");
	}

	IEnumerator LoadLevel() 
	{
		yield return new WaitForSeconds (loadNextLevelTime);
		Application.LoadLevel (levelToLoad);
	}
}
