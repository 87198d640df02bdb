using UnityEngine;
using System.Collections;using DarkTonic.MasterAudio;
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// A shorter chapter. All four top faces are started together once the camera turns, and only
/// progress values 4 and 6 trigger anything from Update.
/// </summary>
public class ManagerCh6Air : MonoBehaviour {

	public GameObject camRot;	//camera rotate in the world
	public float rotYStart; // camera rotate in Y starting value
	public GameObject camRotX;	//camera rotate in the World in X
	public float rotXStart; 	//starting camRotX LocalRotation
	private bool rotStart;	//camRots have started
	public GameObject camZoom;	//camera zoom local position
	public float camMoveTopAnimTime;

	//cube 1 /////////////////////////////////////////////
	public float topDotEnableTime = 1;	//wait time before topDot1 is enabled
	public GameObject topDot1;
	public GameObject face1;
	//END cube 1 /////////////////////////////////////////////

	//cube 2 /////////////////////////////////////////////
	public float topDot2EnableTime = 1;	//wait time before topDot2 is enabled
	public GameObject topDot2;
	public GameObject face2;
	//END cube 2 ////////////////////////////////////////////

	//cube 3 /////////////////////////////////////////////
	public float topDot3EnableTime = 1;	//wait time before topDot3 is enabled
	public GameObject topDot3;
	public GameObject face3;
	//END cube 3 ////////////////////////////////////////////

	//cube 4 /////////////////////////////////////////////
	public float topDot4EnableTime = 1;	//wait time before topDot4 is enabled
	public GameObject topDot4;
	public GameObject face4;
	//END cube 4 ////////////////////////////////////////////

	public float scaleBoxEnableTime = 1; //wait time before boxScaleAnim is enabled
	public Animator boxScaleAnim;


	//variables for lock2 and Show four gameObjs and moveup pyramids
	public int levelProgress;
	public GameObject cam;

	public float botDotEnableTime = 1;	//wait time before botDot1 is enabled
	public GameObject botDot1;
	public GameObject botFace1;

	public float botDot2EnableTime = 1;	//wait time before botDot2 is enabled
	public GameObject botDot2;
	public GameObject botFace2;

	public float botDot3EnableTime = 1;	//wait time before botDot3 is enabled
	public GameObject botDot3;
	public GameObject botFace3;

	public float botDot4EnableTime = 1;	//wait time before botDot4 is enabled
	public GameObject botDot4;
	public GameObject botFace4;

	public float camMoveEndEnableTime;
	/// <summary>
	/// Its RunAnimation plays in MoveEnd together with the camera animations.
	/// </summary>
	public GameObject crystal; //crystal to force async
	public GameObject archimedean;
	public GameObject[] archfaces;

	public float winTime; //time to wait until win level to load next level
	public GameObject flare;
	public GameObject camShake;
	private ScreenShake screenShake;
	public float shakeAmt;
	public float shakeTime;
	private float currentTime;
	public bool shakeOn; //for the Shake On/Off Coroutine
	public float loadNextLevelTime; //delay time before loading the next level
	public string levelToLoad; //the next level to load 
	public GameObject whiteOut; //to fade out the screen

	public PlaylistController playlist;

	void Start () {

		screenShake = camShake.GetComponent<ScreenShake>();
	}
	
	// Update is called once per frame
	void Update () {

		if(!rotStart)
		{CamRotCheck();}
		
		// Values 0 to 3 and 5 just wait for LevelProgressAddOne. MoveEnd moves 4 to 5, and Win
		// moves 6 to 7, so each runs once.
		switch(levelProgress)
		{
			case 4:
				StartCoroutine("MoveEnd");
				break;
			case 6:
				StartCoroutine("Win");
				break;
		}
	}

	public void LevelProgressAddOne()
	{levelProgress += 1;}

	private void CamRotCheck()
	{
		if(camRot.transform.eulerAngles.y > (rotYStart + 2) ||
		   camRot.transform.eulerAngles.y < (rotYStart -2) ||
		   camRotX.transform.eulerAngles.x > (rotXStart + 2) ||
		   camRotX.transform.eulerAngles.x < rotXStart -2)
		{
			// All four start in the same frame. Each waits its own delay, so the faces appear in
			// order of their times, not by number.
			StartCoroutine("ShowTopDot1");
			StartCoroutine("ShowTopDot2");
			StartCoroutine("ShowTopDot3");
			StartCoroutine("ShowTopDot4");
			rotStart = true;
		}
	}
	
	//top Face group .................................................................................
	private IEnumerator ShowTopDot1()
	{
		yield return new WaitForSeconds(camMoveTopAnimTime);
		topDot1.SetActive(true);
		face1.SetActive(true);
	}
	
	private IEnumerator ShowTopDot2()
	{	
		yield return new WaitForSeconds(topDot2EnableTime);
		
		topDot2.SetActive(true);
		face2.SetActive(true);
	}
	
	private IEnumerator ShowTopDot3()
	{
		yield return new WaitForSeconds(topDot3EnableTime);
		topDot3.SetActive(true);
		face3.SetActive(true);
	}
	
	private IEnumerator ShowTopDot4()
	{
		yield return new WaitForSeconds(topDot4EnableTime);
		
		topDot4.SetActive(true);
		face4.SetActive(true);
	}


	/// <summary>
	/// Nothing in this class starts it or the ShowBotDot coroutines. They run only if started by
	/// name from elsewhere.
	/// </summary>
	private IEnumerator ScaleBox()
	{
		levelProgress += 1;
		yield return new WaitForSeconds(scaleBoxEnableTime);
		boxScaleAnim.SetTrigger("scale");
	}
	
	//bot face group.............................................................
	private IEnumerator ShowBotDot1()
	{
		yield return new WaitForSeconds(botDotEnableTime);
	
		botDot1.SetActive(true);
		botFace1.SetActive(true);
	}
	
	private IEnumerator ShowBotDot2()
	{
		yield return new WaitForSeconds(botDot2EnableTime);
		botDot2.SetActive(true);
		botFace2.SetActive(true);
	}
	
	private IEnumerator ShowBotDot3()
	{
		yield return new WaitForSeconds(botDot3EnableTime);
		botDot3.SetActive(true);
		botFace3.SetActive(true);
	}
	
	private IEnumerator ShowBotDot4()
	{
		yield return new WaitForSeconds(botDot4EnableTime);
		botDot4.SetActive(true);
		botFace4.SetActive(true);
	}
	
	private IEnumerator MoveEnd()
	{
		levelProgress +=1;
		
		yield return new WaitForSeconds(camMoveEndEnableTime);
		// Camera turn, arch fades, zoom and crystal animation all begin in the same frame. The
		// archimedean object is then shown.
		camRot.GetComponent<RunAnimation>().RunAnim();
		ArchFacesOn();
		camZoom.GetComponent<RunAnimation>().RunAnim();
		crystal.GetComponent<RunAnimation>().RunAnim();
		archimedean.SetActive(true);
		
	}
	
	private void ArchFacesOn()
	{
		// Each arch face needs both FaceObjFadeArch and FaceObjFadeArchOff components, or
		// GetComponent returns null here.
		for(int i = 0; i < archfaces.Length; i++)
		{

			archfaces[i].GetComponent<FaceObjFadeArch>().FadeArch();
			archfaces[i].GetComponent<FaceObjFadeArchOff>().FadeArchOff();
		}
	}
	private IEnumerator Win()
	{	
		levelProgress +=1;
		yield return new WaitForSeconds(winTime);
		flare.GetComponent<FlareScaleOn>().StartFlare();
		currentTime = Time.time; //shake the camera time
		// Together with currentTime, this starts the damped shake in LateUpdate. It lasts until
		// ShakeOff clears the flag after shakeTime.
		shakeOn = true;
		whiteOut.SetActive(true);
		StartCoroutine("ShakeOff");
		FadeMusic();
	}
	
	//Turn of the screen shake
	private IEnumerator ShakeOff()
	{
		yield return new WaitForSeconds(shakeTime);
		shakeOn = false;
		StartCoroutine("LoadLevel");
	}
	
	
	//Shake the camera
	void LateUpdate()
	{
		if(shakeOn){
			
			// Elapsed seconds are multiplied by shakeTime and clamped to 0 to 1 by SmoothStep. For
			// example, with shakeTime 4, the damper reaches 1 after 0.25 s.
			float percentComplete = (Time.time - currentTime) * shakeTime;
			float damper = Mathf.SmoothStep (0.0f, 1.0f, Mathf.SmoothStep(0.0f, 1.0f, Mathf.SmoothStep(0.0f, 1.0f, percentComplete)));	
			
			float shakeAmount = Mathf.Lerp (0, shakeAmt, damper);	
			screenShake.Shake (shakeAmount);
		}
	}
	
	private IEnumerator LoadLevel()
	{
		yield return new WaitForSeconds(loadNextLevelTime);
		// Runs shakeTime plus loadNextLevelTime after the flare.
		Application.LoadLevel(levelToLoad);
	}
	
	private void FadeMusic()
	{
		// Target volume 0 with a fade time of 2 seconds.
		playlist.FadeToVolume(0,2);
	}

}
