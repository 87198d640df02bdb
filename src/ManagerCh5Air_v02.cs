using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Drives one level from the integer levelProgress. Update starts the coroutine that matches the
/// current value, and other objects advance it through LevelProgressAddOne. Each coroutine raises
/// levelProgress before its first yield, so its case is left within the same frame.
/// </summary>
public class ManagerCh5Air_v02 : MonoBehaviour {

	public GameObject camRot;	//camera rotate in the world
	public float rotYStart; // camera rotate in Y starting value
	public GameObject camRotX;	//camera rotate in the World in X
	public float rotXStart; 	//starting camRotX LocalRotation
	private bool rotStart;	//camRots have started
	/// <summary>
	/// Its RunAnimation is played in Unlock2 and again in MoveEnd.
	/// </summary>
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

	public float squareMover1Time;	//time before squareMover1 happens
	public GameObject squareMover1;

	public float scaleBoxEnableTime = 1; //wait time before boxScaleAnim is enabled
	public GameObject boxScale;
	public Animator boxScaleAnim;


	//variables for lock2 and Show four gameObjs and moveup pyramids
	public int levelProgress;
	public GameObject cam;


	public GameObject lock1; //lock1 enabled
	public GameObject lock2; //lock2 enabled

	public GameObject prismGrp1;
	public GameObject prismGrp2;
	public GameObject prismGrp3; 
	public GameObject prismGrp4;
	public float camMoveUpTime;	//delay time for showing top gameObjects and moving camera up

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

	public float squareMover2Time;
	public GameObject squareMover2;

	/// <summary>
	/// Every element is switched on in ShowPrismFaces. An empty array is allowed, and a null slot
	/// stops the loop.
	/// </summary>
	public GameObject[] prismFaces; //the back faces of the pyramids to animate up off the screen
	public float prismFaceTime = 1;	//wait before animating prismFaces - Set to 1 right now
	public GameObject circleLock;
	public float showCircleLockTime = 1;
	public float camMoveEndEnableTime;
	public GameObject crystal; //crystal to force async
	public GameObject archimedean;
	public GameObject[] archfaces;
	public GameObject glyphs;


	public float winTime; //time to wait until win level to load next level
	public GameObject flare;
	public GameObject camShake;
	/// <summary>
	/// Looked up once in Start, so camShake must carry a ScreenShake component before the scene
	/// begins.
	/// </summary>
	private ScreenShake screenShake;
	public float shakeAmt;
	public float shakeTime;
	private float currentTime;
	/// <summary>
	/// Read every frame by LateUpdate. ShakeOff clears it after shakeTime.
	/// </summary>
	public bool shakeOn; //for the Shake On/Off Coroutine
	public float loadNextLevelTime; //delay time before loading the next level
	public string levelToLoad; //the next level to load 
	public GameObject whiteOut; //to fade out the screen

	public DarkTonic.MasterAudio.PlaylistController playlist;

	void Start()
	{
		screenShake = camShake.GetComponent<ScreenShake>();
	}

	void Update () {
	
		// The camera check runs every frame until the player first turns the camera. After that,
		// rotStart stays true for the rest of the scene.
		if(!rotStart)
		{CamRotCheck();}

		// Values with no case, such as 5, 7, 12 or 15 to 18, just wait for LevelProgressAddOne to
		// move past them.
		switch(levelProgress)
		{
			case 1:			
				StartCoroutine("ShowTopDot2");
				break;
			case 2:
				StartCoroutine("ShowTopDot3");
				break;
			case 3:
				StartCoroutine("ShowTopDot4");
				break;
			case 4:
				StartCoroutine("Unlock1");
				break;
			case 6:
				StartCoroutine("ShowBotDot1");
				break;
			case 8:
				StartCoroutine("ShowBotDot2");
				break;
			case 9:
				StartCoroutine("ShowBotDot3");
				break;
			case 10:
				StartCoroutine("ShowBotDot4");
				break;
			case 11:
				StartCoroutine("Unlock2");
				break;
			case 13:
				StartCoroutine("CamMoveUp");
				break;
			case 14:
				StartCoroutine("ShowPrismFaces");
				break;
		
			case 19:
				StartCoroutine("ShowCircleLock");
				break;
			case 21:
				StartCoroutine("MoveEnd");
				break;
			case 23:
				StartCoroutine("Win");
				break;
		}
	}

	public void LevelProgressAddOne()
	{levelProgress += 1;}

	private void CamRotCheck()
	{
		// The window is plus or minus 2 degrees on either axis. eulerAngles are reported from 0 to
		// 360, so rotYStart and rotXStart must be given in that range. For example, a start of 90
		// triggers below 88 or above 92.
		if(camRot.transform.eulerAngles.y > (rotYStart + 2) ||
			camRot.transform.eulerAngles.y < (rotYStart -2) ||
		   camRotX.transform.eulerAngles.x > (rotXStart + 2) ||
		   camRotX.transform.eulerAngles.x < rotXStart -2)
		{
			 StartCoroutine("ShowTopDot1");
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

	private IEnumerator Unlock1()
	{
		// Raised before the yield so that case 4 starts this coroutine only once. The wait that
		// follows does not hold back the next progress step.
		levelProgress +=1;

		yield return new WaitForSeconds(squareMover1Time);
		lock1.SetActive(true);
		boxScale.SetActive(true);

	}

	/// <summary>
	/// Nothing in this class starts it. It is reachable only by name through StartCoroutine.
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
		// Raised before the wait, which moves progress from 6 to 7, so ShowBotDot1 runs only once.
		levelProgress += 1;
		yield return new WaitForSeconds(botDotEnableTime);

		// Plays the camRot animation before the bottom faces appear.
		camRot.GetComponent<RunAnimation>().RunAnim();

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

	private IEnumerator Unlock2()
	{
		levelProgress += 1;
		yield return new WaitForSeconds(squareMover2Time);
		lock2.SetActive(true);
		prismGrp1.SetActive(true);
		prismGrp2.SetActive(true);
		prismGrp3.SetActive(true);
		prismGrp4.SetActive(true);

		// Both camera animations start in the same frame as the prism groups are switched on.
		camRot.GetComponent<RunAnimation>().RunAnim();
		camZoom.GetComponent<RunAnimation>().RunAnim();
	}


	private IEnumerator CamMoveUp()
	{
		levelProgress += 1;
		// Only the progress step has an effect here. The wait shows nothing afterwards.
		yield return new WaitForSeconds(camMoveUpTime);

	}

	private IEnumerator ShowPrismFaces()
	{
		levelProgress += 1;
		yield return new WaitForSeconds(prismFaceTime);

		for(int i = 0; i < prismFaces.Length; i++)
		{
			prismFaces[i].SetActive(true);
		}
	}

	private IEnumerator ShowCircleLock()
	{
		levelProgress +=1;
		yield return new WaitForSeconds(showCircleLockTime);

		circleLock.SetActive(true);
	}

	private IEnumerator MoveEnd()
	{
		levelProgress +=1;

		yield return new WaitForSeconds(camMoveEndEnableTime);
	    camZoom.GetComponent<RunAnimation>().RunAnim();
		archimedean.SetActive(true);

	}

	/// <summary>
	/// Nothing in this class calls it. FaceObjColorOnEnable is disabled first so its fade does not
	/// run at the same time as the arch fades.
	/// </summary>
	private void ArchFacesOn()
	{
		for(int i = 0; i < archfaces.Length; i++)
		{
			archfaces[i].GetComponent<FaceObjColorOnEnable>().enabled = false;
			archfaces[i].GetComponent<FaceObjFadeArch>().FadeArch();
			archfaces[i].GetComponent<FaceObjFadeArchOff>().FadeArchOff();
		}
	}
		private IEnumerator Win()
	{	
		levelProgress +=1;

		// The flare, white fade and music fade all start together after winTime.
		yield return new WaitForSeconds(winTime);
		flare.GetComponent<FlareScaleOn>().StartFlare();

		currentTime = Time.time; //shake the camera time
		shakeOn = true;
		whiteOut.SetActive(true);
		// The level loads after shakeTime plus loadNextLevelTime. For example, 2 s and 1 s load
		// the level 3 s after the flare.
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
			
			// Elapsed seconds are multiplied by shakeTime, and SmoothStep clamps the result to 0
			// to 1. For example, with shakeTime 2, 0.25 s gives 0.5, and the triple SmoothStep
			// keeps that at 0.5. From 0.5 s on the value stays at 1.
			float percentComplete = (Time.time - currentTime) * shakeTime;
			float damper = Mathf.SmoothStep (0.0f, 1.0f, Mathf.SmoothStep(0.0f, 1.0f, Mathf.SmoothStep(0.0f, 1.0f, percentComplete)));	
			
			// Rises from 0 to shakeAmt along the damped curve.
			float shakeAmount = Mathf.Lerp (0, shakeAmt, damper);	
			screenShake.Shake (shakeAmount);
		}
	}

	private IEnumerator LoadLevel()
	{
		yield return new WaitForSeconds(loadNextLevelTime);
		// Loads by scene name, so levelToLoad must match a scene included in the build.
		Application.LoadLevel(levelToLoad);
	}

	private void FadeMusic()
	{
		// Fades the playlist to volume 0 over 2 seconds.
		playlist.FadeToVolume(0,2);
	}
}
