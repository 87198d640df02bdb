/*
 * Runs a level's reveal sequence on levelProgress, which Update reads each frame and other objects
 * raise through LevelProgressAddOne. Turning the camera off its start angles plays the camRot and
 * camZoom animations and shows the first top dot after camMoveTopAnimTime. Later values reveal the
 * other top dots and move the camera down. They then reveal the bottom dots on separate delays and
 * swap the crystals for their end versions. Last comes Win, which chains shake, white-out, music
 * fade and scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;

public class ManagerCh2Fire : MonoBehaviour {

	public GameObject camRot;
	public float rotYStart;
	public GameObject camRotX;
	public float rotXStart;
	private bool rotStart = false;
	public GameObject camZoom;
	public float camMoveTopAnimTime;

	public GameObject topDot1;
	public GameObject face1;
	public GameObject topDot2;
	public GameObject face2;
	public GameObject topDot3;
	public GameObject face3;

	public int levelProgress;

	public GameObject cam;
	public GameObject botDot1;
	public GameObject face4;
	public GameObject botDot2;
	public GameObject face5;
	public GameObject botDot3;
	public GameObject face6;
	public float topDotEnableTime = 1.0f;
	public float topDot2EnableTime = 1.0f;
	public float topDot3EnableTime = 1.0f;
	public float moveBotEnableTime = 1.0f;
	public float botDotEnableTime = 1.0f;
	public float botDot2EnableTime = 1.0f;
	public float botDot3EnableTime = 1.0f;
	public float camMoveEndEnableTime;

	//new items for end
	public GameObject crystalTop;
	public GameObject crystalEndTop;
	public GameObject crystalBot;
	public GameObject crystalEndBot;
	public GameObject archimedean;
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

	public PlaylistController playlist;





	// Use this for initialization
	void Start () {
		screenShake = camShake.GetComponent<ScreenShake>();
	}

	// Update is called once per frame
	void Update () {


		if (!rotStart) {
			CamRotCheck ();
		}

		// Cases 3, 7 and 9 raise levelProgress inside their coroutine before its first yield, so
		// they fire once. Cases 1, 2 and 4 leave it unchanged and start their coroutines again
		// each frame until the count is raised elsewhere.
		switch (levelProgress) {
			
		case 9:
			StartCoroutine ("Win");
			break;

		case 7:
			StartCoroutine ("MoveEnd");
			break;

		case 4:
			// The bottom dots appear on their own delays; with 1, 1.5 and 2 seconds they come in
			// one after another.
			StartCoroutine ("ShowBotDot1");
			StartCoroutine ("ShowBotDot2");
			StartCoroutine ("ShowBotDot3");
			break;

		case 3:
			StartCoroutine ("MoveBot");
			break;

		case 2:
			StartCoroutine ("ShowTopDot3");
			break;

		case 1:
			StartCoroutine ("ShowTopDot2");
			break;

		default:
			break;

		}
	}

	public void LevelProgressAddOne() {
		levelProgress++;
	}

	void CamRotCheck() {
		// Any axis more than 2 degrees off its start counts as a turn, and rotStart then ends the
		// check for the level.
		if (camRot.transform.eulerAngles.y > rotYStart + 2 || camRot.transform.eulerAngles.y < rotYStart - 2 || camRotX.transform.eulerAngles.x > rotXStart + 2 || camRotX.transform.eulerAngles.x < rotXStart - 2) {
			//camMove
			camRot.GetComponent<RunAnimation>().RunAnim();
			camZoom.GetComponent<RunAnimation>().RunAnim();
			StartCoroutine ("ShowTopDot1");
			rotStart = true;
		}
	}

	IEnumerator MoveEnd() {

		// This moves 7 to 8 at once. 8 has no case, so the level waits there until
		// LevelProgressAddOne brings it to 9 and Win.
		levelProgress++;
		yield return new WaitForSeconds (camMoveEndEnableTime);

		// camRot's animation is also run at the first turn and in MoveBot, so this is its third
		// RunAnim call in the sequence.
		camRot.GetComponent<RunAnimation>().RunAnim();
		camZoom.GetComponent<RunAnimation>().RunAnim();
		crystalEndTop.SetActive(true);
		crystalEndBot.SetActive(true);
		crystalTop.SetActive(false);
		crystalBot.SetActive(false);
		archimedean.SetActive(true);



	}

	IEnumerator ShowBotDot3() {
		
		yield return new WaitForSeconds (botDot3EnableTime);
		botDot3.SetActive (true);
		face6.SetActive (true);
	}

	IEnumerator ShowBotDot2() {

		yield return new WaitForSeconds (botDot2EnableTime);
		botDot2.SetActive (true);
		face5.SetActive (true);
	}

	IEnumerator ShowBotDot1() {

		yield return new WaitForSeconds (botDotEnableTime);
		botDot1.SetActive (true);
		face4.SetActive (true);
	}

	IEnumerator ShowTopDot1() {
		yield return new WaitForSeconds (camMoveTopAnimTime);
		topDot1.SetActive (true);
		face1.SetActive (true);
	}

	IEnumerator ShowTopDot2() {
		yield return new WaitForSeconds (topDot2EnableTime);
		topDot2.SetActive (true);
		face2.SetActive (true);
	}

	IEnumerator ShowTopDot3() {
		yield return new WaitForSeconds (topDot3EnableTime);
		topDot3.SetActive (true);
		face3.SetActive (true);
	}

	IEnumerator MoveBot() {

		// This moves 3 to 4 immediately, so the bottom-dot reveal starts on the next Update while
		// this coroutine waits moveBotEnableTime.
		levelProgress++;
		yield return new WaitForSeconds (moveBotEnableTime);

		camRot.GetComponent<RunAnimation>().RunAnim();
	}

	IEnumerator Win() {
		// Leaving 9 before the first yield keeps Update from restarting Win.
		levelProgress++;

		yield return new WaitForSeconds (winTime);

		flare.GetComponent<FlareScaleOn>().StartFlare();

		currentTime = Time.time;
		shakeOn = true;
		whiteOut.SetActive(true);
		StartCoroutine ("ShakeOff");
		FadeMusic ();
	}

	IEnumerator ShakeOff() {
		yield return new WaitForSeconds (shakeTime);
		shakeOn = false;
		StartCoroutine ("LoadLevel");
	}

	void LateUpdate() {
		if (shakeOn) {
			// With shakeTime 2, percent reaches 1 after 0.5 s. The three clamped SmoothStep passes
			// then hold the shake at shakeAmt until ShakeOff.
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

	void FadeMusic() {
		playlist.FadeToVolume(0.0f, 2.0f);
	}
}
