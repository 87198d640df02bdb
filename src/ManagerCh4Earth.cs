/*
 * Runs a staged level from one integer, levelProgress, which Update checks every frame to start
 * timed reveal coroutines while other objects raise it through LevelProgressAddOne. Turning the
 * camera away from its start angle reveals the first dot, and reaching 1 reveals the other five
 * dots on their own delays. At 6, MoveEnd plays the ending animations and fades the arch faces. At
 * 8, Win flares, shakes the camera from LateUpdate, whites out the screen, fades the music and
 * then loads the next scene. MoveEnd and Win raise levelProgress before waiting, so their case is
 * passed within that frame.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class ManagerCh4Earth : MonoBehaviour {

	public float topDotEnableTime = 1f;
	public float topDot2EnableTime = 1f;
	public float topDot3EnableTime = 1f;
	public float moveBotEnableTime = 1f;
	public float botDotEnableTime = 1f;
	public float botDot2EnableTime = 1f;
	public float botDot3EnableTime = 1f;
	
	public GameObject camRot;
	public float rotYStart;
	public GameObject camRotX;
	public float rotXStart;
	/// <summary>
	/// Once true, Update stops checking the camera angle, so ShowTopDot1 starts only once.
	/// </summary>
	private bool rotStart;
	
	public GameObject camZoom;
	public float camMoveTopAnimTime;
	public GameObject topDot1;
	public GameObject face1;
	public GameObject face1b;
	public GameObject face1c;
	public GameObject face1d;
	public GameObject face1e;
	public GameObject face1f;
	public GameObject topDot2;
	public GameObject face2;
	public GameObject face2b;
	public GameObject face2c;
	public GameObject face2d;
	public GameObject face2e;
	public GameObject face2f;
	public GameObject topDot3;
	public GameObject face3;
	public GameObject face3b;
	public GameObject face3c;
	public GameObject face3d;
	public GameObject face3e;
	public GameObject face3f;
	/// <summary>
	/// Values 2 to 5 and 7 start nothing and only change through LevelProgressAddOne; MoveEnd moves
	/// 6 to 7 and Win moves 8 to 9.
	/// </summary>
	public int levelProgress;
	
	public GameObject cam;
	public GameObject botDot1;
	public GameObject face4;
	public GameObject face4b;
	public GameObject face4c;
	public GameObject face4d;
	public GameObject face4e;
	public GameObject face4f;
	public GameObject botDot2;
	public GameObject face5;
	public GameObject face5b;
	public GameObject face5c;
	public GameObject face5d;
	public GameObject face5e;
	public GameObject face5f;
	public GameObject botDot3;
	public GameObject face6;
	public GameObject face6b;
	public GameObject face6c;
	public GameObject face6d;
	public GameObject face6e;
	public GameObject face6f;
	public float camMoveEndEnableTime;
	public GameObject crystal;
	public GameObject archimedean;
	public GameObject[] archfaces;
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

	void Start () 
	{
		// Cached so LateUpdate need not look up ScreenShake each frame while shaking.
		screenShake = camShake.GetComponent<ScreenShake>();
	}
	
	void Update () 
	{
		if (rotStart == false)
		{
			CamRotCheck();
		}
		
		switch(levelProgress)
		{
			// Example: an external call raises 5 to 6. MoveEnd sets 7 in the same frame, and one
			// more external call to 8 starts Win, which sets 9.
			case 8: StartCoroutine("Win"); break;
			case 6: StartCoroutine("MoveEnd"); break;
			case 1: StartCoroutine("ShowTopDot2"); StartCoroutine("ShowTopDot3"); StartCoroutine("ShowBotDot1"); StartCoroutine("ShowBotDot2"); StartCoroutine("ShowBotDot3"); break;
			default: break;
		}
	}
	
	public void LevelProgressAddOne()
	{
		levelProgress = levelProgress + 1;
	}
	
	private void CamRotCheck()
	{
		// With rotXStart 30, a pitch of 27.9 triggers because it is below 28, while 29 does not.
		if (camRot.transform.eulerAngles.y > rotYStart + 2 || camRot.transform.eulerAngles.y < rotYStart - 2 || camRotX.transform.eulerAngles.x > rotXStart + 2 || camRotX.transform.eulerAngles.x < rotXStart - 2)
		{
			StartCoroutine("ShowTopDot1");
			rotStart = true;
		}
	}
	
	IEnumerator ShowTopDot1()
	{
		yield return new WaitForSeconds(camMoveTopAnimTime);
		topDot1.SetActive(true);
		face1.SetActive(true);
	}
	
	IEnumerator ShowTopDot2()
	{
		yield return new WaitForSeconds(topDot2EnableTime);
		topDot2.SetActive(true);
		face2.SetActive(true);
	}
	
	IEnumerator ShowTopDot3()
	{
		yield return new WaitForSeconds(topDot3EnableTime);
		topDot3.SetActive(true);
		face3.SetActive(true);
	}
	
	IEnumerator ShowBotDot1()
	{
		yield return new WaitForSeconds(botDotEnableTime);
		botDot1.SetActive(true);
		face4.SetActive(true);
	}
	
	IEnumerator ShowBotDot2()
	{
		yield return new WaitForSeconds(botDot2EnableTime);
		botDot2.SetActive(true);
		face5.SetActive(true);
	}
	
	IEnumerator ShowBotDot3()
	{
		yield return new WaitForSeconds(botDot3EnableTime);
		botDot3.SetActive(true);
		face6.SetActive(true);
	}
	
	IEnumerator MoveEnd()
	{
		// Raised before the wait so case 6 is left in the same frame. Otherwise each frame during
		// camMoveEndEnableTime would start another MoveEnd.
		levelProgress = levelProgress + 1;
		
		yield return new WaitForSeconds(camMoveEndEnableTime);
		// Arch faces get their fades first, then camZoom and crystal play their RunAnimation, and
		// archimedean is shown last, all in one frame. camZoom and crystal must each carry
		// RunAnimation.
		ArchFacesOn();
		camZoom.GetComponent<RunAnimation>().RunAnim();
		crystal.GetComponent<RunAnimation>().RunAnim();
		archimedean.SetActive(true);
	}
	void ArchFacesOn()
	{
		// An empty archfaces array does nothing here, and MoveEnd still runs the animations.
		for (int i = 0; i < archfaces.Length; i++)
		{
			// FaceObjColorOnEnable is disabled first so its fade does not fight the arch fades
			// started next.
			archfaces[i].GetComponent<FaceObjColorOnEnable>().enabled = false;
			// Every archfaces entry must carry FaceObjColorOnEnable, FaceObjFadeArch and
			// FaceObjFadeArchOff; if any is missing, the loop throws and stops partway.
			archfaces[i].GetComponent<FaceObjFadeArch>().FadeArch();
			archfaces[i].GetComponent<FaceObjFadeArchOff>().FadeArchOff();
		}
		
	}
	
	IEnumerator Win()
	{
		levelProgress = levelProgress + 1;
		yield return new WaitForSeconds(winTime);
		flare.GetComponent<FlareScaleOn>().StartFlare();
		// Stamped before shakeOn so the ramp in LateUpdate begins at zero.
		currentTime = Time.time;
		shakeOn = true;
		whiteOut.SetActive(true);
		// Load comes winTime + shakeTime + loadNextLevelTime after Win starts; for example, 2 + 1
		// + 1 gives 4 seconds.
		StartCoroutine("ShakeOff");
		FadeMusic();
	}
	
	IEnumerator ShakeOff()
	{
		yield return new WaitForSeconds(shakeTime);
		shakeOn = false;
		StartCoroutine("LoadLevel");
	}
	
	void LateUpdate()
	{
		if (shakeOn == true)
		{
			// The ramp input is elapsed seconds times shakeTime, clamped to 0..1 by SmoothStep.
			// With shakeTime 1, at 0.5 s the input is 0.5, the three SmoothSteps keep it at 0.5,
			// and the shake is half of shakeAmt, reaching full at 1 s.
			float shake = Mathf.Lerp(0, shakeAmt, Mathf.SmoothStep(0, 1, Mathf.SmoothStep(0, 1, Mathf.SmoothStep(0, 1, (Time.time - currentTime) * shakeTime))));
			screenShake.Shake(shake);
		}
	}
	
	IEnumerator LoadLevel()
	{
		yield return new WaitForSeconds(loadNextLevelTime);
		
		// Replaces this scene with the one named levelToLoad, which must be in the build's scene
		// list.
		Application.LoadLevel(levelToLoad);
	}
	
	void FadeMusic()
	{
		// Fades the playlist to volume 0 over 2 seconds while the whiteout runs.
		playlist.FadeToVolume(0f, 2);
	}
}
