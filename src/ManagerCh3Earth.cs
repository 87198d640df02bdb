/*
 * Runs a shorter reveal sequence on levelProgress, which Update reads every frame and
 * LevelProgressAddOne raises from outside. Turning the camera off its start angles shows the first
 * top dot after camMoveTopAnimTime. Value 1 shows the second top dot, and 2 shows the third
 * together with all three bottom dots on their own delays. Value 6 runs MoveEnd, and 8 starts Win,
 * which chains shake, white-out, music fade and the scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;

public class ManagerCh3Earth : MonoBehaviour {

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

		// Only MoveEnd and Win raise levelProgress themselves. Cases 1 and 2 start their
		// coroutines again each frame until the count is raised elsewhere.
		switch (levelProgress) {

		case 8:
			StartCoroutine ("Win");
			break;

		case 6:
			StartCoroutine ("MoveEnd");
			break;

		case 2:
			StartCoroutine ("ShowTopDot3");
			StartCoroutine ("ShowBotDot1");
			StartCoroutine ("ShowBotDot2");
			StartCoroutine ("ShowBotDot3");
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
		if (camRot.transform.eulerAngles.y > rotYStart + 2 || camRot.transform.eulerAngles.y < rotYStart - 2 || camRotX.transform.eulerAngles.x > rotXStart + 2 || camRotX.transform.eulerAngles.x < rotXStart - 2) {
			// No camera animation runs here; only the first top-dot reveal is started.
			StartCoroutine ("ShowTopDot1");
			rotStart = true;
		}
	}

	IEnumerator MoveEnd() {

		// 6 becomes 7 at once, so MoveEnd starts only once. After camMoveEndEnableTime the second
		// increment reaches 8, and the next Update starts Win with no outside call.
		levelProgress++;
		yield return new WaitForSeconds (camMoveEndEnableTime);

		levelProgress++;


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

		// This raises the count before its only yield; nothing follows the wait.
		levelProgress++;
		yield return new WaitForSeconds (moveBotEnableTime);
	}

	IEnumerator Win() {
		// Leaving 8 before the first yield keeps Update from restarting Win.
		levelProgress++;

		yield return new WaitForSeconds (winTime);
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
			// With shakeTime 2, percent is 0.1 at 0.05 s. Three SmoothStep passes give about
			// 0.028, 0.0023, then 0.00002, so the shake builds slowly and holds at shakeAmt from
			// 0.5 s.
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
		// Fades the playlist to volume 0, passing 2.0 as the second argument.
		playlist.FadeToVolume(0.0f, 2.0f);
	}
}
