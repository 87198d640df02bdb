/*
 * Runs a staged puzzle level from one integer, levelProgress. Update reads it every frame and
 * starts timed coroutines that switch scene objects on, while other objects advance it through the
 * public LevelProgressAddOne. The first top dot waits for the camera to be turned away from its
 * start angle. The stage coroutines for cases 4 and up raise levelProgress before their first
 * wait, which moves it off their own case within the same frame. The last stage shakes the camera
 * from LateUpdate, whites out the screen, fades the music and loads the next scene by name.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class ManagerCh3Earth_v02 : MonoBehaviour {

	public float topDotEnableTime = 1f;
	public float topDot2EnableTime = 1f;
	public float topDot3EnableTime = 1f;
	public float moveBotEnableTime = 1f;
	public float botDotEnableTime = 1f;
	public float botDot2EnableTime = 1f;
	public float botDot3EnableTime = 1f;
	public float lockGrpEnableTime = 1f;
	
	public GameObject camRot;
	/// <summary>
	/// Start yaw in degrees. CamRotCheck treats camRot's yaw leaving the band rotYStart ± 2 as the
	/// trigger for the first dot.
	/// </summary>
	public float rotYStart;
	public GameObject camRotX;
	public float rotXStart;
	/// <summary>
	/// Set once the camera has moved. After that, Update skips CamRotCheck, so ShowTopDot1 is
	/// started only once.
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
	/// <summary>
	/// Stage counter shared by Update's switch, the stage coroutines and LevelProgressAddOne. Only
	/// values listed in the switch start a stage; the others wait for an external increment.
	/// </summary>
	public int levelProgress;
	
	public GameObject cam;
	public GameObject botDot1;
	public GameObject face4;
	public GameObject botDot2;
	public GameObject face5;
	public GameObject botDot3;
	public GameObject face6;
	public GameObject lockGrpTop;
	public GameObject lockGrp;
	public GameObject lockDotGrp;
	public GameObject lockDotGrp2;
	public GameObject lockDotGrp3;
	public GameObject lockDotGrp4;
	/// <summary>
	/// Indexed 0 to 7 by the show coroutines, so the array needs at least eight entries or the
	/// stage that reaches past the end throws there.
	/// </summary>
	public GameObject[] glow;
	public float camMoveEndEnableTime;
	public GameObject crystalTop;
	public GameObject crystalEndTop;
	public GameObject crystalBot;
	public GameObject crystalEndBot;
	public GameObject archimedean;
	public float archTime;
	public GameObject glyphs;
	public GameObject arch_globe;
	public GameObject arch_rising;
	public GameObject arch_rising2;
	public float winTime;
	public GameObject flare;
	public GameObject camShake;
	private ScreenShake screenShake;
    public float shakeAmt;
	public float shakeTime;
    /// <summary>
    /// Time.time when the shake began; LateUpdate measures its ramp from this value.
    /// </summary>
    private float currentTime;
    public bool shakeOn;
	public float loadNextLevelTime;
	public string levelToLoad;
	public GameObject whiteOut;
	public PlaylistController playlist;

	void Start () 
	{
		// Cached once because LateUpdate calls Shake every frame while shakeOn is set; camShake
		// must carry a ScreenShake for that to work.
		screenShake = camShake.GetComponent<ScreenShake>();
	}
	
	void Update () 
	{
		if (rotStart == false)
		{
			CamRotCheck();
		}
		
		// Example: an external LevelProgressAddOne takes levelProgress from 3 to 4. This frame
		// starts ShowLockGrpTop, which sets it to 5 at once, so case 4 is not hit again and 5
		// waits for the next external increment.
		switch(levelProgress)
		{
			case 16: StartCoroutine("Win"); break;
			case 14: StartCoroutine("ShowArch"); break;
			case 12: StartCoroutine("ShowLockGrpBot"); break;
			case 8: StartCoroutine("ShowLockDots"); break;
			case 6: StartCoroutine("ShowLockGrp"); break;
			case 4: StartCoroutine("ShowLockGrpTop"); break;
			case 1: StartCoroutine("ShowTopDot2"); StartCoroutine("ShowTopDot3"); StartCoroutine("ShowBotDot1"); break;
			default: break;
		}
	}
	
	public void LevelProgressAddOne()
	{
		// Two calls in one frame skip a value before Update sees it, and a skipped switch value
		// never starts its stage.
		levelProgress = levelProgress + 1;
	}
	
	private void CamRotCheck()
	{
		// Either yaw or pitch leaving its ±2 degree band is enough. With rotYStart 90, a yaw of
		// 92.5 triggers and 91 does not.
		if (camRot.transform.eulerAngles.y > rotYStart + 2 || camRot.transform.eulerAngles.y < rotYStart - 2 || camRotX.transform.eulerAngles.x > rotXStart + 2 || camRotX.transform.eulerAngles.x < rotXStart - 2)
		{
			StartCoroutine("ShowTopDot1");
			rotStart = true;
		}
	}
	
	IEnumerator MoveEnd()
	{
		levelProgress = levelProgress + 1;
		
		yield return new WaitForSeconds(camMoveEndEnableTime);
		
		levelProgress = levelProgress + 1;
	}
	
	IEnumerator ShowArch()
	{
		// Raising 14 to 15 first leaves case 14. The four arch objects then appear together
		// archTime later.
		levelProgress = levelProgress + 1;
		
		yield return new WaitForSeconds(archTime);
		
		archimedean.SetActive(true);
		arch_globe.SetActive(true);
		arch_rising.SetActive(true);
		arch_rising2.SetActive(true);
	}
	
	IEnumerator ShowLockGrpTop()
	{
		levelProgress = levelProgress + 1;
		
		// The same lockGrpEnableTime also times ShowLockGrpBot, ShowLockGrp and ShowLockDots, so
		// changing it retimes all four.
		yield return new WaitForSeconds(lockGrpEnableTime);
		
		lockGrpTop.SetActive(true);
	}
	
	IEnumerator ShowLockGrpBot()
	{
		levelProgress = levelProgress + 1;
		
		yield return new WaitForSeconds(lockGrpEnableTime);
		
		lockGrp.SetActive(true);
	}
	
	IEnumerator ShowLockGrp()
	{
		levelProgress = levelProgress + 1;
		
		yield return new WaitForSeconds(lockGrpEnableTime);
		face1.SetActive(false); //objs need to disable to reset fade
		lockDotGrp.SetActive(true);
		face1.SetActive(true);
		
		glow[4].SetActive(true);
	}
	
	IEnumerator ShowLockDots()
	{
		levelProgress = levelProgress + 1;
		
		yield return new WaitForSeconds(lockGrpEnableTime);
		
		face4.SetActive(false); //objs need to disable to reset fade
		face5.SetActive(false);
		face6.SetActive(false);
		
		lockDotGrp2.SetActive(true);
		lockDotGrp3.SetActive(true);
		lockDotGrp4.SetActive(true);
		
		face4.SetActive(true);
		face5.SetActive(true);
		face6.SetActive(true);
		
		glow[5].SetActive(true);
		glow[6].SetActive(true);
		glow[7].SetActive(true);
	}
	
	IEnumerator ShowBotDot3()
	{
		yield return new WaitForSeconds(botDot3EnableTime);
		botDot3.SetActive(true);
		face6.SetActive(true);
	}
	
	IEnumerator ShowBotDot2()
	{
		yield return new WaitForSeconds(botDot2EnableTime);
		botDot2.SetActive(true);
		face5.SetActive(true);
	}
	
	IEnumerator ShowBotDot1()
	{
		yield return new WaitForSeconds(botDotEnableTime);
		botDot1.SetActive(true);
		face4.SetActive(true);
		
		glow[3].SetActive(true);
	}
	
	IEnumerator ShowTopDot1()
	{
		yield return new WaitForSeconds(camMoveTopAnimTime);
		topDot1.SetActive(true);
		face1.SetActive(true);
		glow[0].SetActive(true);
	}
	
	IEnumerator ShowTopDot2()
	{
		yield return new WaitForSeconds(topDot2EnableTime);
		topDot2.SetActive(true);
		face2.SetActive(true);
		glow[1].SetActive(true);
	}
	
	IEnumerator ShowTopDot3()
	{
		yield return new WaitForSeconds(topDot3EnableTime);
		topDot3.SetActive(true);
		face3.SetActive(true);
		glow[2].SetActive(true);
	}
	
	IEnumerator MoveBot()
	{
		levelProgress = levelProgress + 1;
		yield return new WaitForSeconds(moveBotEnableTime);
	}
	
	IEnumerator Win()
	{
		levelProgress = levelProgress + 1;
		yield return new WaitForSeconds(winTime);
		flare.GetComponent<FlareScaleOn>().StartFlare();
		// Stamped just before shakeOn so the first LateUpdate ramp starts from zero elapsed time,
		// which gives zero shake.
		currentTime = Time.time;
		shakeOn = true;
		whiteOut.SetActive(true);
		// From Win's start to the scene load takes winTime + shakeTime + loadNextLevelTime; for
		// example, 1 + 2 + 3 gives 6 seconds.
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
			// Elapsed seconds times shakeTime is the ramp input, which SmoothStep clamps to 0..1,
			// so the shake reaches shakeAmt after 1/shakeTime seconds and holds until ShakeOff.
			// With shakeTime 2, at 0.25 s the input is 0.5, each SmoothStep leaves it at 0.5, and
			// the shake is half of shakeAmt.
			float shake = Mathf.Lerp(0, shakeAmt, Mathf.SmoothStep(0, 1, Mathf.SmoothStep(0, 1, Mathf.SmoothStep(0, 1, (Time.time - currentTime) * shakeTime))));
			screenShake.Shake(shake);
		}
	}
	
	IEnumerator LoadLevel()
	{
		yield return new WaitForSeconds(loadNextLevelTime);
		
		// Loads the scene named levelToLoad, which must be in the build's scene list; the new
		// scene replaces this one.
		Application.LoadLevel(levelToLoad);
	}
	
	void FadeMusic()
	{
		// Fades the playlist to volume 0 over 2 seconds, running alongside the shake and whiteout.
		playlist.FadeToVolume(0f, 2);
	}
}
