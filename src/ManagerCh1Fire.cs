/*
 * Runs a level's reveal sequence off one counter, facesLit, which other objects raise through
 * FaceLitAddOne and Update reads each frame. Turning the camera off its start angles shows the
 * first top dot and face. Counts 1 and 2 show the next top dots, 3 plays the crystal and camera
 * animations and shows the bottom dots, and 7 starts Win. Win chains delays into screen shake, a
 * white-out, a music fade and then the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;

public class ManagerCh1Fire : MonoBehaviour {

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
	public int facesLit;

	public GameObject botCrystal;
	public GameObject cam;
	public GameObject botDot1;
	public GameObject face4;
	public GameObject botDot2;
	public GameObject face5;
	public GameObject botDot3;
	public GameObject face6;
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

		// Counts 1 and 2 are not changed here, so their coroutine is started again each frame
		// until facesLit rises; every copy only reactivates the same objects.
		if (facesLit == 1) {
			StartCoroutine ("ShowTopDot2");
		} else if (facesLit == 2) {
			StartCoroutine ("ShowTopDot3");
		} else if (facesLit == 3) {
			ScaleBotCrystal ();
		} else if(facesLit == 7) {
			StartCoroutine ("Win");
		}
	}
		
	public void FaceLitAddOne() {
		facesLit++;
	}

	void CamRotCheck() {
		// Any axis more than 2 degrees off its start counts as moved; with rotYStart 90, a yaw of
		// 92.5 triggers.
		if (camRot.transform.eulerAngles.y > rotYStart + 2 || camRot.transform.eulerAngles.y < rotYStart - 2 || camRotX.transform.eulerAngles.x > rotXStart + 2 || camRotX.transform.eulerAngles.x < rotXStart - 2) {
			StartCoroutine ("ShowTopDots");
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

		// Moving the count from 3 to 4 at once keeps Update from replaying the animations next
		// frame.
		facesLit ++;
		StartCoroutine ("ShowBotDots");
	}

	IEnumerator ShowBotDots() {
		yield return new WaitForSeconds (botDotEnableTime);
		botDot1.SetActive (true);
		face4.SetActive (true);
		botDot2.SetActive (true);
		face5.SetActive (true);
		botDot3.SetActive (true);
		face6.SetActive (true);
	}

	IEnumerator Win() {
		// Leaving 7 before the first yield stops Update from starting Win again.
		facesLit ++;

		cam.GetComponent<RunAnimation>().RunAnim();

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
			// With shakeTime 2, percent reaches 1 after 0.5 s, and the shake then holds at
			// shakeAmt until ShakeOff clears shakeOn.
			float percent = (Time.time - currentTime) * shakeTime;

			float smoothStep = Mathf.SmoothStep(0.0f, 1.0f, percent);
			// Three SmoothStep passes, each clamped to 0–1, steepen the ease: 0.2 becomes about
			// 0.104, 0.030, then 0.003, while 0.5 stays 0.5.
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
