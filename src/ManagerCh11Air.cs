/*
 * Runs the staged reveal for a chapter scene from a progress counter. Turning either camera rig
 * out of its start band plays camRot's animation, schedules lock 1 and adds one to levelProgress.
 * After that, Update reacts at the even values 2 to 30 by revealing the matching dot, at 33 by
 * showing the arch and at 35 by starting Win. Each handled case increments the counter itself and
 * logs the new value, while the odd values in between advance through LevelProgressAddOne or the
 * public field. Win chains flare, white-out, ShakeOff and LoadLevel to reach the next scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class ManagerCh11Air : MonoBehaviour {

	public GameObject camRot;
	public float rotYStart;
	public GameObject camRotX;
	public float rotXStart;

	/// <summary>
	/// Set once CamRotCheck fires, so the camera animation, lock 1 and the extra increment happen
	/// once.
	/// </summary>
	private bool rotStart;

	public GameObject camZoom;

	public float lockEnableTime = 1f;
	public GameObject lock1;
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
	public GameObject dot13;

	//The final Dot to close the level
	public float dot14EnableTime = 1f;
	public GameObject dot14;
	//The check to the final level gem creating turning Lock
	public float dot15EnableTime = 1f;
	public GameObject dot15;

	public float archEnableTime = 1f;
	public GameObject arch;
	public GameObject particles;

	public GameObject glyphs;
	/// <summary>
	/// CamRotCheck adds one, so a scene starting at 0 reaches 1 and then needs one
	/// LevelProgressAddOne call to reach the first case, 2.
	/// </summary>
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

		// Each case moves an even value to the next odd one, e.g. 2 becomes 3 and logs 3, so
		// nothing more fires until the counter is raised again.
		switch (levelProgress) 
		{
		case 2:
			StartCoroutine (ShowDot1 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 4:
			StartCoroutine (ShowDot2 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 6:
			StartCoroutine (ShowDot3 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 8:
			StartCoroutine (ShowDot4 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 10:
			StartCoroutine (ShowDot5 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 12:
			StartCoroutine (ShowDot6 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 14:
			StartCoroutine (ShowDot7 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 16:
			StartCoroutine (ShowDot8 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 18:
			StartCoroutine (ShowDot9 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 20:
			StartCoroutine (ShowDot10 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 22:
			StartCoroutine (ShowDot11 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 24:
			StartCoroutine (ShowDot12 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 26:
			StartCoroutine (ShowDot13 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 28:
			StartCoroutine (ShowDot14 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 30:
			StartCoroutine (ShowDot15 ());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		// No case handles 32, so the counter must be raised twice after 31 to reach the arch.
		case 33:
			StartCoroutine(ShowArch());
			LevelProgressAddOne ();
			Analytics_LevelProgress (levelProgress);
			break;
		case 35:
			StartCoroutine (Win ());
			// Win already added one before its first yield, so this makes 37 and the event reports
			// 37.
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
		// ManagerCh10Earth and ManagerCh12Water send this same event name; only the parameter key
		// carries the progress value.
		timeSinceLoad = Mathf.RoundToInt (Time.timeSinceLevelLoad);

		string sEventName = "Ch7_Progress";
		Dictionary<string, object> evntParameters = new Dictionary<string, object> ();
		evntParameters.Add ("Progress " + progress.ToString (), timeSinceLoad);
		Analytics.CustomEvent (sEventName, evntParameters);
		Debug.Log ("Progress " + progress + " + " + timeSinceLoad);
	}

	void CamRotCheck()
	{
		// Same 2-degree band test as ManagerCh10Earth, but this branch also starts camRot's
		// animation and adds one to levelProgress.
		if (camRot.transform.eulerAngles.y > rotYStart + 2 ||
			camRot.transform.eulerAngles.y < rotYStart - 2 ||
			camRotX.transform.eulerAngles.x > rotXStart + 2 ||
			camRotX.transform.eulerAngles.x < rotXStart - 2) 
		{
			camRot.GetComponent<RunAnimation> ().RunAnim ();
			StartCoroutine (ShowLock1 ());
			rotStart = true;
			LevelProgressAddOne ();
		}
	}

	IEnumerator ShowLock1()
	{
		// Lock 1 uses the general lockEnableTime delay, measured from the frame the camera was
		// turned.
		yield return new WaitForSeconds (lockEnableTime);
		lock1.SetActive (true);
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
	}

	IEnumerator ShowDot4()
	{
		yield return new WaitForSeconds (dot4EnableTime);
		dot4.SetActive (true);
	}

	IEnumerator ShowDot5()
	{
		yield return new WaitForSeconds (dot5EnableTime);
		dot5.SetActive (true);
	}

	IEnumerator ShowDot6()
	{
		yield return new WaitForSeconds (dot6EnableTime);
		dot6.SetActive (true);
	}

	IEnumerator ShowDot7()
	{
		yield return new WaitForSeconds (dot7EnableTime);
		dot7.SetActive (true);
	}

	IEnumerator ShowDot8()
	{
		yield return new WaitForSeconds (dot8EnableTime);
		dot8.SetActive (true);
	}

	IEnumerator ShowDot9()
	{
		yield return new WaitForSeconds (dot9EnableTime);
		dot9.SetActive (true);
	}

	IEnumerator ShowDot10()
	{
		yield return new WaitForSeconds (dot10EnableTime);
		dot10.SetActive (true);
	}

	IEnumerator ShowDot11()
	{
		yield return new WaitForSeconds (dot11EnableTime);
		dot11.SetActive (true);
	}

	IEnumerator ShowDot12()
	{
		yield return new WaitForSeconds (dot12EnableTime);
		dot12.SetActive (true);
	}

	IEnumerator ShowDot13()
	{
		yield return new WaitForSeconds (dot13EnableTime);
		dot13.SetActive (true);
	}

	IEnumerator ShowDot14()
	{
		yield return new WaitForSeconds (dot14EnableTime);
		dot14.SetActive (true);
	}

	IEnumerator ShowDot15()
	{
		yield return new WaitForSeconds (dot15EnableTime);
		dot15.SetActive (true);
	}

	IEnumerator ShowArch()
	{
		yield return new WaitForSeconds (archEnableTime);
		arch.SetActive (true);
		particles.SetActive (true);
	}

	IEnumerator Win()
	{
		// Raised before the first yield, so the case-35 branch sees a new value at once and does
		// not restart Win.
		levelProgress += 1;
		yield return new WaitForSeconds (winTime);
		flare.GetComponent<FlareScaleOn> ().StartFlare ();
		whiteOut.SetActive (true);
		// Here ShakeOff serves as a shakeTime pause before LoadLevel starts its own wait.
		StartCoroutine("ShakeOff");
		DarkTonic.MasterAudio.MasterAudio.FadeAllPlaylistsToVolume (0, 2);
	}

	IEnumerator ShakeOff() {
		yield return new WaitForSeconds( shakeTime);
		shakeOn = false;
		StartCoroutine ("LoadLevel");
	}

	IEnumerator LoadLevel() 
	{
		yield return new WaitForSeconds (loadNextLevelTime);
		// The scene changes winTime + shakeTime + loadNextLevelTime after case 35, e.g. 1 + 2 + 3
		// = 6 seconds; levelToLoad must name a scene in the build.
		Application.LoadLevel (levelToLoad);
	}
}
