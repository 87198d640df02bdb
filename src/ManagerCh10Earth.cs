/*
 * Drives the staged reveal of a chapter scene from an integer counter. Update reads levelProgress
 * every frame and, at specific values, starts coroutines that wait an inspector delay and then
 * activate objects or start RunAnimation components. Each handled value moves the counter on by
 * one itself, so it fires once; values in between advance through the public LevelProgressAddOne
 * or the public field. The first reveal is gated separately by CamRotCheck, which waits for either
 * camera rig to be turned. At 56 Win chains flare, white-out, a shake ramped in LateUpdate,
 * ShakeOff and finally LoadLevel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class ManagerCh10Earth : MonoBehaviour {

	public GameObject camRot;
	public float rotYStart;
	public GameObject camRotX;
	public float rotXStart;

	/// <summary>
	/// Set once CamRotCheck has fired and never cleared, so the rotation check and the first reveal
	/// run once per scene load.
	/// </summary>
	private bool rotStart;

	public GameObject camZoom;
	/// <summary>
	/// Delay used by ShowTopDot1 before the first top dot and face appear after the camera is first
	/// turned.
	/// </summary>
	public float camMoveTopAnimTime;
	public float topDotEnableTime = 1f;

	public GameObject topDot1;
	public GameObject face1;

	public float topDot2EnableTime = 1f;
	public GameObject topDot2;
	public GameObject face2;
	public float lock1EnableTime = 1f;
	public GameObject lock1;
	public float lock2EnableTime = 1f;
	public GameObject lock2;
	public float topDot3EnableTime = 1f;
	public GameObject topDot3;
	public GameObject face3;
	public float topDot4EnableTime = 1f;
	public GameObject topDot4;
	public GameObject face4;

	public float topDot5EnableTime = 1f;
	public GameObject topDot5;
	public GameObject face5;
	public GameObject topface;

	public float lock3EnableTime = 1f;
	public GameObject lock3;
	public float lock4EnableTime = 1f;
	public GameObject lock4;
	public float lock5EnableTime = 1f;
	public GameObject lock5;

	public float cubesEnableTime = 1f;
	public GameObject cubes;

	public float lock6EnableTime = 1f;
	public GameObject lock6;
	public float lock7EnableTime = 1f;
	public GameObject lock7;
	public GameObject dots_spin;

	public float midScalerEnableTime = 1f;
	/// <summary>
	/// ShowMidScaler activates every entry and starts its RunAnimation; an empty array just skips
	/// the loop.
	/// </summary>
	public GameObject[] midScaler;

	public float midDotEnableTime = 1f;
	public GameObject midDots;

	public float lock8EnableTime = 1f;
	public GameObject lock8;

	public float botRotDotsEnableTime = 1f;
	public GameObject[] botRotDots;

	public float midDotRotEnableTime = 1f;
	public GameObject midDotRot;

	public float camDownEnableTime = 0.5f;
	public float topBotTwistEnableTime = 1f;
	public GameObject topTwist;
	public GameObject botTwist;
	public float topBotDragEnableTime = 1f;
	public GameObject topBotDrag;

	public float moveInEnableTime = 1f;
	public GameObject[] moveIn;
	public float moveInFaceEnableTime = 1f;
	public GameObject[] moveInFace;
	public float velDotEnableTime = 1f;
	public GameObject velDot;
	public GameObject velGeo;
	public GameObject velFace;
	public float archEnableTime = 1f;
	public GameObject arch;
	public GameObject particles;

	public GameObject glyphs;
	/// <summary>
	/// Public, so its starting value comes from the inspector and other scripts can move it through
	/// LevelProgressAddOne.
	/// </summary>
	public int levelProgress;
	public GameObject cam;
	public float winTime;
	public GameObject flare;

	public GameObject camShake;
	private ScreenShake screenShake;
	public float shakeAmt;
	public float shakeTime;
	/// <summary>
	/// Time.time when the shake began; LateUpdate measures the shake ramp from here.
	/// </summary>
	private float currentTime;
	/// <summary>
	/// Set by Win and cleared by ShakeOff; while true, LateUpdate applies the shake every frame.
	/// </summary>
	public bool shakeOn;

	public float loadNextLevelTime;
	public string levelToLoad;

	public GameObject whiteOut;

	/// <summary>
	/// Seconds since scene load, rounded to a whole number but stored as a float, sent with each
	/// analytics event.
	/// </summary>
	float timeSinceLoad;

	// Use this for initialization
	void Start () {
		// Looked up once so LateUpdate can shake without a per-frame GetComponent; camShake must
		// carry a ScreenShake.
		screenShake = camShake.GetComponent<ScreenShake> ();
	}

	// Update is called once per frame
	void Update () {
		//if cambottax is no longer at set value it is called
		if(rotStart == false)
			CamRotCheck ();
	
		// At most one case fires per frame because each case raises levelProgress; cases at
		// consecutive values chain on successive frames, e.g. 27 starts CamMoveDown and sets 28,
		// then next frame 28 shows lock 7, sets 29 and logs 29.
		switch (levelProgress) 
		{
		case 3:
			StartCoroutine (ShowLock1 ());
			StartCoroutine (ShowLock2 ());
			// Incrementing here stops this case from restarting both coroutines next frame; the
			// event sent after it carries the new value, 4.
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 6:
			StartCoroutine (ShowTopDot2 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 8:
			StartCoroutine (ShowTopDot3 ());
			StartCoroutine (ShowTopDot4 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 11:
			StartCoroutine (ShowTopDot5 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 13:
			StartCoroutine (ShowLock3 ());
			StartCoroutine (ShowLock4 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 18:
			StartCoroutine (ShowLock5 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 20:
			StartCoroutine (ShowCubes ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 22:
			StartCoroutine (ShowLock6 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		// Cases 27, 30 and 50 send no event themselves; each lands on the next handled value,
		// which does.
		case 27:
			StartCoroutine (CamMoveDown ());
			LevelProgressAddOne ();
			break;
		case 28:
			StartCoroutine (ShowLock7 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 30:
			StartCoroutine (ShowMidScaler ());
			LevelProgressAddOne ();
			break;
		case 31:
			StartCoroutine (ShowMidDots ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 36:
			StartCoroutine (ShowLock8 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 38:
			StartCoroutine (ShowBotRotDots ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 43:
			StartCoroutine (ShowMidDotRot ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 45:
			StartCoroutine (ShowTopBotTwist ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 48:
			StartCoroutine (ShowTopBotDrag ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 50:
			StartCoroutine (MoveIn ());
			StartCoroutine (MoveInFace ());
			LevelProgressAddOne ();
			break;
		case 51:
			StartCoroutine (ShowVelDots ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 54:
			StartCoroutine (ShowArch ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 56:
			// Win raises levelProgress to 57 before its first yield, because StartCoroutine runs a
			// coroutine up to its first yield at once, so this case does not repeat and the event
			// below reports 57.
			StartCoroutine (Win ());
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
		// Example: a call with 4 at 12.6 seconds sends one parameter named "Progress 4" with value
		// 13 under the fixed event name below.
		timeSinceLoad = Mathf.RoundToInt (Time.timeSinceLevelLoad);

		string sEventName = "Ch7_Progress";
		Dictionary<string, object> evntParameters = new Dictionary<string, object> ();
		evntParameters.Add ("Progress " + progress.ToString (), timeSinceLoad);
		Analytics.CustomEvent (sEventName, evntParameters);
		Debug.Log ("Progress " + progress + " + " + timeSinceLoad);
	}

	void CamRotCheck()
	{
		// Fires once either rig leaves a band of 2 degrees either side of its start angle; e.g.
		// with rotYStart 180 a y reading of 182.5 triggers while 181 does not. Unlike the other
		// reveals, this path leaves levelProgress unchanged.
		if (camRot.transform.eulerAngles.y > rotYStart + 2 ||
			camRot.transform.eulerAngles.y < rotYStart - 2 ||
			camRotX.transform.eulerAngles.x > rotXStart + 2 ||
			camRotX.transform.eulerAngles.x < rotXStart - 2) 
		{
			StartCoroutine (ShowTopDot1 ());
			rotStart = true;
		}
	}

	IEnumerator ShowTopDot1()
	{
		// The first reveal waits camMoveTopAnimTime, not a topDot delay.
		yield return new WaitForSeconds (camMoveTopAnimTime);
		topDot1.SetActive (true);
		face1.SetActive (true);
	}

	IEnumerator ShowTopDot2()
	{
		yield return new WaitForSeconds (topDot2EnableTime);
		topDot2.SetActive (true);
		face2.SetActive (true);
	}

	IEnumerator ShowTopDot3()
	{
		yield return new WaitForSeconds (topDot3EnableTime);
		topDot3.SetActive (true);
		face3.SetActive (true);
	}

	IEnumerator ShowTopDot4()
	{
		yield return new WaitForSeconds (topDot4EnableTime);
		topDot4.SetActive (true);
		face4.SetActive (true);
	}

	IEnumerator ShowTopDot5()
	{
		yield return new WaitForSeconds (topDot5EnableTime);
		topDot5.SetActive (true);
		face5.SetActive (true);
		// The shared topface is hidden in the same step that shows dot 5 and face 5.
		topface.SetActive (false);
	}

	IEnumerator ShowTopBotTwist()
	{
		yield return new WaitForSeconds (topBotTwistEnableTime);
		topTwist.SetActive (true);
		botTwist.SetActive (true);
	}

	IEnumerator ShowTopBotDrag()
	{
		yield return new WaitForSeconds (topBotDragEnableTime);
		topBotDrag.SetActive (true);
	}

	IEnumerator ShowLock1()
	{
		yield return new WaitForSeconds (lock1EnableTime);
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

	IEnumerator ShowLock4()
	{
		yield return new WaitForSeconds (lock4EnableTime);
		lock4.SetActive (true);
	}

	IEnumerator ShowLock5()
	{
		yield return new WaitForSeconds (lock5EnableTime);
		lock5.SetActive (true);
		// The camera animation starts after the lock appears, as in ShowLock8.
		cam.GetComponent<RunAnimation> ().RunAnim ();
	}

	IEnumerator ShowLock6()
	{
		yield return new WaitForSeconds (lock6EnableTime);
		lock6.SetActive (true);
	}

	IEnumerator ShowLock7()
	{
		yield return new WaitForSeconds (lock7EnableTime);
		lock7.SetActive (true);
		dots_spin.SetActive (true);
	}

	IEnumerator ShowLock8()
	{
		yield return new WaitForSeconds (lock8EnableTime);
		lock8.SetActive (true);
		cam.GetComponent<RunAnimation> ().RunAnim ();
	}

	IEnumerator ShowBotRotDots()
	{
		yield return new WaitForSeconds (botRotDotsEnableTime);
		for (int i = 0; i < botRotDots.Length; i++) 
		{
			botRotDots [i].SetActive (true);
		}
	}

	IEnumerator ShowMidScaler()
	{
		// The camera animation starts immediately, before the wait, as in ShowMidDotRot.
		cam.GetComponent<RunAnimation> ().RunAnim ();
		yield return new WaitForSeconds (midScalerEnableTime);
		for (int i = 0; i < midScaler.Length; i++) 
		{
			midScaler [i].SetActive (true);
			// Each scaler is activated before RunAnim is called on it.
			midScaler [i].GetComponent<RunAnimation> ().RunAnim ();
		}
	}

	IEnumerator ShowMidDots()
	{
		yield return new WaitForSeconds (midDotEnableTime);
		midDots.SetActive (true);
	}

	IEnumerator ShowMidDotRot()
	{
		cam.GetComponent<RunAnimation> ().RunAnim ();
		yield return new WaitForSeconds (midDotRotEnableTime);
		midDotRot.SetActive (true);
	}

	IEnumerator ShowCubes()
	{
		yield return new WaitForSeconds (cubesEnableTime);
		cubes.SetActive (true);
	}

	IEnumerator CamMoveDown()
	{
		yield return new WaitForSeconds (camDownEnableTime);
		// Only the camera animation runs here; no object is activated.
		cam.GetComponent<RunAnimation> ().RunAnim ();
	}

	IEnumerator MoveIn()
	{
		yield return new WaitForSeconds (moveInEnableTime);
		for (int i = 0; i < moveIn.Length; i++) 
		{
			moveIn [i].SetActive (true);
			moveIn [i].GetComponent<RunAnimation> ().RunAnim ();
		}
	}

	IEnumerator MoveInFace()
	{
		yield return new WaitForSeconds (moveInFaceEnableTime);
		for (int i = 0; i < moveInFace.Length; i++) 
		{
			moveInFace [i].SetActive (true);
		}
	}

	IEnumerator ShowVelDots()
	{
		yield return new WaitForSeconds (velDotEnableTime);
		velDot.SetActive (true);
		velGeo.SetActive (true);
		velFace.SetActive (true);
	}

	IEnumerator ShowArch()
	{
		yield return new WaitForSeconds (archEnableTime);
		arch.SetActive (true);
		particles.SetActive (true);
	}

	IEnumerator Win()
	{
		// Raised before the first yield, so the Update case that started Win sees a new value at
		// once and does not start it again.
		levelProgress += 1;
		yield return new WaitForSeconds (winTime);
		flare.GetComponent<FlareScaleOn> ().StartFlare ();
		// Taken after the winTime wait, so the shake ramp in LateUpdate starts at zero as the
		// flare begins.
		currentTime = Time.time;
		shakeOn = true;
		whiteOut.SetActive (true);
		// Started by name, so the string must match the ShakeOff method.
		StartCoroutine("ShakeOff");
		// Fades every playlist toward volume 0; the second argument is the fade time.
		DarkTonic.MasterAudio.MasterAudio.FadeAllPlaylistsToVolume (0, 2);
	}

	IEnumerator ShakeOff() {
		// Time from Win starting to the scene change is winTime + shakeTime + loadNextLevelTime,
		// e.g. 1 + 2 + 3 = 6 seconds.
		yield return new WaitForSeconds( shakeTime);
		shakeOn = false;
		StartCoroutine ("LoadLevel");
	}

	void LateUpdate() {
		if  (shakeOn == true) {
			// Elapsed seconds times shakeTime is clamped to 0..1 by SmoothStep and eased three
			// times; e.g. shakeTime 2 with 0.25 s elapsed gives 0.5, which each SmoothStep keeps
			// at 0.5, so the shake is half of shakeAmt; from 0.5 s on it holds at shakeAmt until
			// ShakeOff clears shakeOn.
			float currentAmount = Mathf.Lerp (0, shakeAmt, Mathf.SmoothStep (0.0f, 1.0f, Mathf.SmoothStep (0.0f, 1.0f, Mathf.SmoothStep (0.0f, 1.0f, (Time.time - currentTime) * shakeTime))));
			screenShake.Shake(currentAmount);
		
		}
	}

	IEnumerator LoadLevel() 
	{
		yield return new WaitForSeconds (loadNextLevelTime);
		// levelToLoad must name a scene included in the build.
		Application.LoadLevel (levelToLoad);
	}
}
