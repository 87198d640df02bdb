/*
 * Runs a level that reveals four top dots, scales a box, then reveals four bottom dots, each step
 * keyed to one value of levelProgress that Update checks every frame. Turning the camera away from
 * its start angle shows the first top dot, and other objects advance the count through
 * LevelProgressAddOne. At 9, Win shakes the camera from LateUpdate, whites out the screen, fades
 * the music and later loads the next scene by name. ScaleBox and Win raise levelProgress before
 * waiting, which moves it past their own case in that frame.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class ManagerCh5Air : MonoBehaviour {

	public float topDotEnableTime = 1f;
	public float topDot2EnableTime = 1f;
	public float topDot3EnableTime = 1f;
	public float topDot4EnableTime = 1f;
	public float scaleBoxEnableTime = 1f;
	public float botDotEnableTime = 1f;
	public float botDot2EnableTime = 1f;
	public float botDot3EnableTime = 1f;
	public float botDot4EnableTime = 1f;
	
	public GameObject camRot;
	public float rotYStart;
	public GameObject camRotX;
	public float rotXStart;
	/// <summary>
	/// Once true, the angle check stops, so ShowTopDot1 starts only once.
	/// </summary>
	private bool rotStart;
	
	public GameObject camZoom;
	public float camMoveTopAnimTime;
	public GameObject topDot1;
	public GameObject face1;
	public GameObject topDot2;
	public GameObject face2;
	public GameObject topDot3;
	public GameObject face3;
	public GameObject topDot4;
	public GameObject face4;
	/// <summary>
	/// Its controller needs a trigger parameter named scale for ScaleBox's SetTrigger to have an
	/// effect.
	/// </summary>
	public Animator boxScaleAnim;
	public int levelProgress;
	
	public GameObject cam;
	public GameObject botDot1;
	public GameObject botFace1;
	public GameObject botDot2;
	public GameObject botFace2;
	public GameObject botDot3;
	public GameObject botFace3;
	public GameObject botDot4;
	public GameObject botFace4;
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
		// Cached because LateUpdate calls Shake on every shaking frame.
		screenShake = camShake.GetComponent<ScreenShake>();
	}
	
	void Update () 
	{
		if (rotStart == false)
		{
			CamRotCheck();
		}
		
		// Example: ScaleBox moves 4 to 5 itself, so the very next frame starts ShowBotDot1 with no
		// external increment; 6 to 8 still wait for LevelProgressAddOne.
		switch(levelProgress)
		{
			case 9: StartCoroutine("Win"); break;
			case 8: StartCoroutine("ShowBotDot4"); break;
			case 7: StartCoroutine("ShowBotDot3"); break;
			case 6: StartCoroutine("ShowBotDot2"); break;
			case 5: StartCoroutine("ShowBotDot1"); break;
			case 4: StartCoroutine("ScaleBox"); break;
			case 3: StartCoroutine("ShowTopDot4"); break;
			case 2: StartCoroutine("ShowTopDot3"); break;
			case 1: StartCoroutine("ShowTopDot2"); break;
			default: break;
		}
	}
	
	public void LevelProgressAddOne()
	{
		levelProgress = levelProgress + 1;
	}
	
	private void CamRotCheck()
	{
		// With rotYStart 180, a yaw of 177 triggers because it is below 178, while 181.5 does not.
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
	
	IEnumerator ShowTopDot4()
	{
		yield return new WaitForSeconds(topDot4EnableTime);
		topDot4.SetActive(true);
		face4.SetActive(true);
	}
	
	IEnumerator ScaleBox()
	{
		// Raised before anything else so case 4 is left this frame. camRot's animation starts now,
		// and the box trigger fires scaleBoxEnableTime later.
		levelProgress = levelProgress + 1;
		camRot.GetComponent<RunAnimation>().RunAnim();
		yield return new WaitForSeconds(scaleBoxEnableTime);
		boxScaleAnim.SetTrigger("scale");
	}
	
	IEnumerator ShowBotDot1()
	{
		yield return new WaitForSeconds(botDotEnableTime);
		botDot1.SetActive(true);
		botFace1.SetActive(true);
	}
	
	IEnumerator ShowBotDot2()
	{
		yield return new WaitForSeconds(botDot2EnableTime);
		botDot2.SetActive(true);
		botFace2.SetActive(true);
	}
	
	IEnumerator ShowBotDot3()
	{
		yield return new WaitForSeconds(botDot3EnableTime);
		botDot3.SetActive(true);
		botFace3.SetActive(true);
	}
	
	IEnumerator ShowBotDot4()
	{
		yield return new WaitForSeconds(botDot4EnableTime);
		botDot4.SetActive(true);
		botFace4.SetActive(true);
	}
	
	IEnumerator MoveEnd()
	{
		levelProgress = levelProgress + 1;
		
		yield return new WaitForSeconds(camMoveEndEnableTime);
		ArchFacesOn();
		camZoom.GetComponent<RunAnimation>().RunAnim();
		crystal.GetComponent<RunAnimation>().RunAnim();
		archimedean.SetActive(true);
	}
	void ArchFacesOn()
	{
		for (int i = 0; i < archfaces.Length; i++)
		{
			archfaces[i].GetComponent<FaceObjColorOnEnable>().enabled = false;
			archfaces[i].GetComponent<FaceObjFadeArch>().FadeArch();
			archfaces[i].GetComponent<FaceObjFadeArchOff>().FadeArchOff();
		}
		
	}
	
	IEnumerator Win()
	{
		levelProgress = levelProgress + 1;
		yield return new WaitForSeconds(winTime);
		// Stamped before shakeOn so the LateUpdate ramp starts from zero elapsed time.
		currentTime = Time.time;
		shakeOn = true;
		whiteOut.SetActive(true);
		// The shake stops after shakeTime, and the load follows loadNextLevelTime later.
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
			// Ramp input is elapsed seconds times shakeTime, clamped to 0..1. With shakeTime 4, at
			// 0.0625 s the input is 0.25, and the SmoothSteps give 0.156, then 0.066, then about
			// 0.012, so the shake is about 1% of shakeAmt; it is full from 0.25 s.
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
		// Fades the playlist to volume 0 over 2 seconds, alongside the shake.
		playlist.FadeToVolume(0f, 2);
	}
}
