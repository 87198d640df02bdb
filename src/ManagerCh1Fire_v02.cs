/*
 * Runs a reveal-and-win flow on one counter, progress, with a timed hint arrow for each waiting
 * step and an analytics event per step. Camera rotation raises progress from 0 to 1. Update then
 * acts on specific values and raises progress itself, so each action runs once and the level waits
 * at the next value until LevelProgressAddOne is called. Tut runs every frame after the switch and
 * shows the arrow for the current waiting value once tutTimer passes its delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using UnityEngine.Analytics;

public class ManagerCh1Fire_v02 : MonoBehaviour {

	public GameObject camRot;
	public float rotYStart;
	public GameObject camRotX;
	public float rotXStart;
	private bool rotStart = false;

	public GameObject topDot1;
	public GameObject face1;
	public GameObject topDot2;
	public GameObject face2;
	public GameObject topDot3;
	public GameObject face3;
	public GameObject lockTop;
	public GameObject lockBot;
	public GameObject lockCircle;

	/// <summary>
	/// The level waits at 0 for the camera turn, then at 2, 4, 6, 8, 11, 14, 17, 19 and 21 for
	/// LevelProgressAddOne; Update handles the other values.
	/// </summary>
	public int progress;

	public GameObject botCrystal;
	public GameObject cam;
	public GameObject botDot1;
	public GameObject face4;
	public GameObject glow4;
	public FaceObjColorOnEnable face4Enable;
	public GameObject botDot2;
	public GameObject face5;
	public GameObject glow5;
	public FaceObjColorOnEnable face5Enable;
	public GameObject botDot3;
	public GameObject face6;
	public GameObject glow6;
	public FaceObjColorOnEnable face6Enable;
	public BoolWinCountSend winCounterLinesBot;
	public BoolWinCountSend winCounterSquaresBot;
	public GameObject archimedean;
	public GameObject archParticles;
	public float topDotEnableTime = 1.0f;
	public float botDotEnableTime = 1.0f;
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

	//Analytics
	private float timeSinceLoad;

	//Tut
	private float tutTimer;
	public GameObject tutArrow1;
	public float tutWaitTime1;
	public GameObject tutArrow2;
	public float tutWaitTime2;
	public GameObject tutArrow3;
	public float tutWaitTime3;
	public GameObject tutArrow4;
	public float tutWaitTime4;
	public GameObject tutArrow5;
	public float tutWaitTime5;
	public GameObject tutArrow6;
	public float tutWaitTime6;
	public GameObject tutArrow7;
	public float tutWaitTime7;




	// Use this for initialization
	void Start () {
		screenShake = camShake.GetComponent<ScreenShake>();
	}
	
	// Update is called once per frame
	void Update () {


		if (!rotStart) {
			CamRotCheck ();
		}

		// Each case ends by raising progress, so it fires for one frame only. Cases 9, 12 and 15
		// also gain one inside the started coroutine: 9 goes to 10 in ShowBotDots before its first
		// yield, then to 11 here.
		switch (progress) {

		case 22:
			StartCoroutine(Win());
			LevelProgressAddOne();
			Analytics_LevelProgress(progress);
			break;

		case 20:
			ShowArch ();
			LevelProgressAddOne();
			Analytics_LevelProgress(progress);
			ResetTutTime();
			break;

		case 18:
			CamMoveUp ();
			LevelProgressAddOne();
			Analytics_LevelProgress(progress);
			break;

		case 15:
			StartCoroutine (ShowBotDots3 ());
			LevelProgressAddOne();
			Analytics_LevelProgress(progress);
			break;

		case 12:
			StartCoroutine (ShowBotDots2 ());
			LevelProgressAddOne();
			Analytics_LevelProgress(progress);
			break;

		case 9:
			StartCoroutine (ShowBotDots ());
			LevelProgressAddOne();
			Analytics_LevelProgress(progress);
			ResetTutTime();
			break;

		// This step sends no analytics event.
		case 7:
			CamMoveDown ();
			LevelProgressAddOne();
			ResetTutTime();
			break;

		case 5:
			StartCoroutine (ShowTopDot3 ());
			// This case logs before the increment, so the event reads 5 rather than 6.
			Analytics_LevelProgress(progress);
			LevelProgressAddOne();
			ResetTutTime();
			break;

		case 3:
			StartCoroutine (ShowTopDot2 ());
			LevelProgressAddOne();
			Analytics_LevelProgress(progress);
			ResetTutTime();
			break;

		case 1:
			StartCoroutine (ShowTopDots ());
			LevelProgressAddOne();
			Analytics_LevelProgress(progress);
			// ResetTutTime restarts the hint delay for the next waiting value; cases 12, 15, 18
			// and 22 leave the timer running.
			ResetTutTime();
			break;

		default:
			break;

		}

		Tut ();
	}

	void Analytics_LevelProgress(int progress) {
		// Seconds since the scene loaded, rounded to a whole number but stored as a float.
		timeSinceLoad = Mathf.RoundToInt (Time.timeSinceLevelLoad);
		string myEvent = "Ch1_Progress";
		// Each step becomes its own key, such as "Progress 4", under one event name and carries
		// the elapsed seconds.
		Analytics.CustomEvent(myEvent, new Dictionary<string, object>
			{
				{ "Progress " + progress.ToString(), timeSinceLoad },

			});
		Debug.Log ("Progress " + progress + " + " + timeSinceLoad);
	}

	public void LevelProgressAddOne() {
		progress++;
	}

	void CamRotCheck() {
		if (camRot.transform.eulerAngles.y > rotYStart + 2 || camRot.transform.eulerAngles.y < rotYStart - 2 || camRotX.transform.eulerAngles.x > rotXStart + 2 || camRotX.transform.eulerAngles.x < rotXStart - 2) {
			// This raises progress from 0 to 1; rotStart then stops further checks.
			LevelProgressAddOne();
			rotStart = true;
		}
	}

	IEnumerator ShowTopDots() {
		yield return new WaitForSeconds (0.0f);
		topDot1.SetActive (true);
		face1.SetActive (true);
	}

	IEnumerator ShowTopDot2() {
		yield return new WaitForSeconds (topDotEnableTime);
		topDot2.SetActive (true);
		face2.SetActive (true);
	}

	IEnumerator ShowTopDot3() {
		yield return new WaitForSeconds (topDotEnableTime);
		topDot3.SetActive (true);
		face3.SetActive (true);
	}

	void ScaleBotCrystal() {
		//bottom scale up
		botCrystal.GetComponent<RunAnimation>().RunAnim();
		//camera move up
		cam.GetComponent<RunAnimation>().RunAnim();

		// ShowBotDots also raises progress before its first yield, so this method adds two in all.
		progress++;
		StartCoroutine (ShowBotDots ());
	}

	void CamMoveDown() {
		cam.GetComponent<RunAnimation>().RunAnim();

		lockTop.SetActive(true);
	}

	void CamMoveUp() {
		//camera move up
		cam.GetComponent<RunAnimation>().RunAnim();

		lockBot.SetActive(true);
	}

	void ShowArch() {

		archimedean.SetActive(true);
		archParticles.SetActive (true);
	}

	IEnumerator ShowBotDots() {

		progress++;

		yield return new WaitForSeconds (botDotEnableTime);
		face4Enable.enabled = true;
		// Deactivating and then reactivating the face makes Unity run OnEnable again on its
		// components, including the just-enabled face4Enable, even if the face was already active.
		face4.SetActive (false);
		botDot1.SetActive (true);
		face4.SetActive (true);

		glow4.SetActive (true);
		MasterAudio.PlaySound ("sfx_face_on");
	}

	IEnumerator ShowBotDots2() {
		progress++;

		yield return new WaitForSeconds (botDotEnableTime);
		face5Enable.enabled = true;
		face5.SetActive (false);
		botDot2.SetActive (true);
		face5.SetActive (true);

		glow5.SetActive (true);
		MasterAudio.PlaySound ("sfx_face_on");
	}

	IEnumerator ShowBotDots3() {
		progress++;

		yield return new WaitForSeconds (botDotEnableTime);
		face6Enable.enabled = true;
		face6.SetActive (false);
		botDot3.SetActive (true);
		face6.SetActive (true);

		glow6.SetActive (true);
		MasterAudio.PlaySound ("sfx_face_on");
	}

	void CamShake() {
	}

	IEnumerator Win() {
		yield return new WaitForSeconds (winTime);

		flare.GetComponent<FlareScaleOn>().StartFlare();

		currentTime = Time.time;
		shakeOn = true;
		whiteOut.SetActive(true);
		StartCoroutine (ShakeOff ());
		MasterAudio.FadePlaylistToVolume (0.0f, 2.0f);
	}

	IEnumerator ShakeOff() {
		yield return new WaitForSeconds (shakeTime);
		shakeOn = false;
		StartCoroutine (LoadLevel ());
	}

	void LateUpdate() {
		if (shakeOn) {
			// Elapsed seconds are multiplied by shakeTime and clamped by SmoothStep, so with
			// shakeTime 2 the full shakeAmt is reached 0.5 s in.
			float percent = (Time.time - currentTime) * shakeTime;

			float smoothStep = Mathf.SmoothStep(0.0f, 1.0f, percent);
			smoothStep = Mathf.SmoothStep(0.0f, 1.0f, smoothStep);
			smoothStep = Mathf.SmoothStep(0.0f, 1.0f, smoothStep);

			float currentAmount = Mathf.Lerp(0.0f,shakeAmt,smoothStep);

			screenShake.Shake(currentAmount);
		}
	}

	IEnumerator LoadLevel() {
		yield return new WaitForSeconds (loadNextLevelTime);

		Application.LoadLevel (levelToLoad);
	}

	void Tut () {

		// The timer is reset only in some of Update's cases, so an arrow appears once its wait has
		// passed since the last reset.
		tutTimer += Time.deltaTime;

		// Each arrow is switched off whenever progress is not its value, so at most one shows.
		// With tutWaitTime2 at 5, arrow 2 appears 5 s after case 1 resets the timer if progress is
		// still 2.
		if (progress == 0 && tutTimer > tutWaitTime1) {
			tutArrow1.SetActive (true);
		} else {
			tutArrow1.SetActive (false);
		}

		if (progress == 2 && tutTimer > tutWaitTime2) {
			tutArrow2.SetActive (true);
		} else {
			tutArrow2.SetActive (false);
		}

		if (progress == 4 && tutTimer > tutWaitTime3) {
			tutArrow3.SetActive (true);
		} else {
			tutArrow3.SetActive (false);
		}

		if (progress == 6 && tutTimer > tutWaitTime4) {
			tutArrow4.SetActive (true);
		} else {
			tutArrow4.SetActive (false);
		}

		if (progress == 8 && tutTimer > tutWaitTime5) {
			tutArrow5.SetActive (true);
		} else {
			tutArrow5.SetActive (false);
		}

		// 11 is the value left after case 9 adds two.
		if (progress == 11 && tutTimer > tutWaitTime6) {
			tutArrow6.SetActive (true);
		} else {
			tutArrow6.SetActive (false);
		}

		// 21 is the value reached after case 20 runs ShowArch.
		if (progress == 21 && tutTimer > tutWaitTime7) {
			tutArrow7.SetActive (true);
		} else {
			tutArrow7.SetActive (false);
		}


	}

	void ResetTutTime() {
		tutTimer = 0;
	}
}
