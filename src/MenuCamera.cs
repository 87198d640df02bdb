/*
 * Drives an in-menu photo mode. ScreenShot hides the menu, opens the share menu and fires a short
 * flash, and the share buttons capture the screen either to save it to the gallery or to hand it
 * to a share intent. Each share action hides the share menu, captures at the end of the frame and,
 * through AfterPost and CancelShot, brings the menu back after further end-of-frame waits. The
 * flash runs on its own timer in Update, and the saved-image, Instagram and Twitter result events
 * stay hooked from Awake to OnDestroy to show a result message.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DarkTonic.MasterAudio;

public class MenuCamera : MonoBehaviour {
	public GameObject menu;
	public GameObject shareMenu;
	public GameObject flash;
	private float deltaTimer = 0f;
	private bool flashOn = false;
	public GameObject[] white;
	public MenuPause pause;
	public GameObject buttons;
	public GameObject menuWhite;
	private List<string> sayings = new List<string>();

	public float offTime = 0.1F;

	void Awake(){
		AddSayings();
		// These handlers are added in Awake and removed in OnDestroy, as the singletons outlive the
		// scene.
		SA_Singleton<AndroidCamera>.instance.OnImageSaved += OnImageSaved;
		AndroidInstagramManager.OnPostingCompleteAction +=  HandleOnInstagramPostResult;
		SA_Singleton<AndroidTwitterManager>.instance.OnPostingCompleteAction += HandleOnTwitterPostResult;
	}

	void OnDestroy(){
		SA_Singleton<AndroidCamera>.instance.OnImageSaved -= OnImageSaved;
		AndroidInstagramManager.OnPostingCompleteAction -= HandleOnInstagramPostResult;
		SA_Singleton<AndroidTwitterManager>.instance.OnPostingCompleteAction -= HandleOnTwitterPostResult;
	}

	private static bool IsAuthenticated = false;



    /// <summary>
    /// Only requests write access when it is missing, and does not wait for the answer: the calling
    /// share method starts its capture straight after.
    /// </summary>
    void CheckPermissions() {
      bool writeGranted =  PermissionsManager.IsPermissionGranted(AN_ManifestPermission.WRITE_EXTERNAL_STORAGE);
      if(writeGranted)  {
        Debug.Log("WRITE_EXTERNAL_STORAGE Granted");
      } else {
        Debug.Log("WRITE_EXTERNAL_STORAGE Denied");
        SA_Singleton<PermissionsManager>.Instance.RequestPermissions(AN_ManifestPermission.WRITE_EXTERNAL_STORAGE);
      }     
    }

//----------------------------------------------------------------------
    void HandleActionPermissionsRequestCompleted() {
    }
//----------------------------------------------------------------------

	public void ScreenShot(){
		// The timer is zeroed before ShowFlash sets flashOn, so Update starts measuring the flash
		// from zero.
		ShowShareMenu();
		menu.SetActive(false);
		ResetTimer();
		ShowFlash();
	}

	public void CancelShot(){
		StartCoroutine(Cancel());
	}

	IEnumerator Cancel(){
		// This coroutine resumes after the frame has rendered, so the restored menu shows from the
		// next rendered frame.
		yield return new WaitForEndOfFrame();
		menu.SetActive(true);
		buttons.SetActive(true);
		menuWhite.GetComponent<MenuImageFadeEnable>().FadeColorTrue();
		shareMenu.SetActive(false);
	}

	public void SaveShot(){
		CheckPermissions();
		// Deactivated at once, so the frame that the capture coroutine reads at its end is
		// rendered without the share menu.
		shareMenu.SetActive(false);
		StartCoroutine(SaveScreenshot());
		StartCoroutine(AfterPost());
	}

	public void Twitter(){
		CheckPermissions();
		shareMenu.SetActive(false);
		StartCoroutine(TwitterScreenshot());
		StartCoroutine(AfterPost());
	}

	public void Facebook(){
		CheckPermissions();

		shareMenu.SetActive(false);
		StartCoroutine(FacebookScreenshot());
		StartCoroutine(AfterPost());
	}

	/// <summary>
	/// It also waits for the end of the frame, then hands over to CancelShot, which waits once more
	/// before restoring the menu.
	/// </summary>
	IEnumerator AfterPost(){
		yield return new WaitForEndOfFrame();
		CancelShot();
	}

	void Update(){
		// Android's back key arrives as Escape; it cancels photo mode and plays the sound whether
		// or not the share menu is open.
		if(Input.GetKeyDown(KeyCode.Escape)){
			CancelShot();
			MasterAudio.PlaySoundAndForget("sfx_square_unlock", 1f,null);
		}

		if(flashOn){
			// Checked before the timer advances, so the flash hides on the first Update after the
			// summed time passes offTime; with 0.1 at 60 fps, about 0.0167 s a frame, that is six
			// or seven frames.
			if(offTime < deltaTimer){
				HideFlash();
			}
			UpdateTimer();
		}
	}

	void ShowShareMenu(){
		shareMenu.SetActive(true);
		for(int i = 0; i < white.Length; i++){
			white[i].GetComponent<MenuImageFadeEnable>().FadeColorTrue();
		}
	}

	IEnumerator MenuOn(){
		yield return new WaitForEndOfFrame();
		menu.SetActive(true);
	}

	//FLASH
	void ShowFlash(){
		flashOn = true;
		MasterAudio.PlaySound("sfx_camera");
		flash.SetActive(true);
	}

	void HideFlash(){
		flash.SetActive(false);
		flashOn = false;
	}

	//TIMER
	void UpdateTimer(){
		// Unscaled time keeps the flash timing running when Time.timeScale is 0.
		deltaTimer += Time.unscaledDeltaTime;
	}

	void ResetTimer(){
		deltaTimer = 0f;
	}


	//SOCIAL

	void OnTwitterInitedAction(TWResult result) {

	      
	    if(result.IsSucceeded) {
	    	Debug.Log("Twitter Authorized");
	    }


	}

	void OnAuthCompleteAction(TWResult result) {
	    if(result.IsSucceeded) {
	    	Debug.Log("Auth completed");
	    }
	}

	IEnumerator TwitterScreenshot(){
		// Awake adds seven sayings and the int Range excludes its upper bound, so the index is 0
		// to 6.
		int rand = Random.Range(0, sayings.Count);
		string saying = sayings[rand];
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		// RGB24 carries no alpha; the texture only lives for this call and is destroyed once the
		// share intent has been started.
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		AndroidSocialGate.StartShareIntent("Share", saying + " #_PRISM melnomex.com", tex, "twi");
		Destroy(tex);
	}
	void HandleOnTwitterPostResult(TWResult result) {
		if(result.IsSucceeded) {
			AndroidMessage.Create("Twitter", "Post Success!");
		} else {
			AndroidMessage.Create("Twitter", "Failed to post image");
		}
	}

	IEnumerator FacebookScreenshot(){
		int rand = Random.Range(0, sayings.Count);
		string saying = sayings[rand];
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		// The capture matches TwitterScreenshot; only the last share argument differs.
		AndroidSocialGate.StartShareIntent("Share", saying + " #_PRISM melnomex.com", tex, "insta");
		Destroy(tex);
	}

	void HandleOnInstagramPostResult(InstagramPostResult result) {
		if(result == InstagramPostResult.Success) {
			AndroidMessage.Create("Instagram", "Post Success!");
		} else {
			AndroidMessage.Create("Instagram", "Failed to post image");
		}
	}

	IEnumerator SaveScreenshot(){
		int rand = Random.Range(0, sayings.Count);
		string saying = sayings[rand];
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		// This saves a new screenshot through the plugin rather than from the texture read above.
		// OnImageSaved removes itself once it has shown a result, so each save adds it once again.
		SA_Singleton<AndroidCamera>.instance.OnImageSaved -= OnImageSaved;
		SA_Singleton<AndroidCamera>.instance.OnImageSaved += OnImageSaved;
		SA_Singleton<AndroidCamera>.instance.SaveScreenshotToGallery("Screenshot");
		Destroy(tex);
	}

	void OnImageSaved(GallerySaveResult result) {

		// The handler unsubscribes itself; SaveScreenshot adds it again before each save.
		SA_Singleton<AndroidCamera>.instance.OnImageSaved -= OnImageSaved;
		
		if(result.IsSucceeded) {
			AndroidMessage.Create("Screenshot", "Saved!");
		} else {
			AndroidMessage.Create("Screenshot", "Failed to save image");
		}
	}

	//SAYINGS
	void AddSayings(){
		sayings.Add("A photo from the microcosm.");
		sayings.Add("The astral and ethereal plane.");
		sayings.Add("Unraveling of sacred geometry.");
		sayings.Add("Geometry is how we measure the universe.");
		sayings.Add("But how do we measure the soul?");
		sayings.Add("Life from elements.");
		sayings.Add("Elements from life.");
	}

	void GetRandomSaying(){
		int rand = Random.Range(0, sayings.Count);
		string saying = sayings[rand];
	}
}
