/*
 * Sets up the hub scene for levels 08 to 12 from one saved progress number. Awake reads the
 * number, and Start then sets each arch open or closed, picks a playlist, places the camera and
 * shows one environment particle and globe pair. Progress 7 to 11 marks the current level as
 * progress plus one. Arches below the current one are open, the current one is closed with its
 * faces and touch object shown, and those above it are closed with them hidden. Any other value
 * opens all five arches. Opening an arch turns its effects on through delayed coroutines.
 */
using UnityEngine;
using System.Collections;

public class Galaxy03Manager : MonoBehaviour {

	//Times for the dramatic effects for when you get a new arch.
	public float archImplodeTime;
	public float particleWaitTime;
	public float flareWaitTime;
	
	//Checks what you've collect and allows you access to the appropriate archs
	int progress;

	/// <summary>
	/// Each level from 08 to 12 has the same group of objects. Closed shows Start and hides Finish
	/// and its path, and Open does the reverse.
	/// </summary>
	public GameObject level08Start;
	public GameObject level08Faces;
	public GameObject level08Finish;
	public GameObject path04;
	public GameObject level08Touch;
	//Dramaatics open
	public GameObject level08ArchImplosion;
	public GameObject level08ArchParticles;
	public GameObject level08ArchFlare;
	
	public GameObject level08EnvParticles;
	public GameObject level08Globe;
	
	public GameObject level09Start;
	public GameObject level09Faces;
	public GameObject level09Finish;
	public GameObject path05;
	public GameObject level09Touch;

	//Dramaatics open
	public GameObject level09ArchImplosion;
	public GameObject level09ArchParticles;
	public GameObject level09ArchFlare;
	
	public GameObject level09EnvParticles;
	public GameObject level09Globe;
	
	public GameObject level10Start;
	public GameObject level10Faces;
	public GameObject level10Finish;
	public GameObject path06;
	public GameObject level10Touch;
	//Dramaatics open
	public GameObject level10ArchImplosion;
	public GameObject level10ArchParticles;
	public GameObject level10ArchFlare;
	
	public GameObject level10EnvParticles;
	public GameObject level10Globe;
	
	public GameObject level11Start;
	public GameObject level11Faces;
	public GameObject level11Finish;
	public GameObject path07;
	public GameObject level11Touch;
	//Dramaatics open
	public GameObject level11ArchImplosion;
	public GameObject level11ArchParticles;
	public GameObject level11ArchFlare;
	
	public GameObject level11EnvParticles;
	public GameObject level11Globe;
	
	public GameObject level12Start;
	public GameObject level12Faces;
	public GameObject level12Finish;
	public GameObject path08;
	public GameObject level12Touch;
	//Dramaatics open
	public GameObject level12ArchImplosion;
	public GameObject level12ArchParticles;
	public GameObject level12ArchFlare;
	
	public GameObject level12EnvParticles;
	public GameObject level12Globe;
	/// <summary>
	/// These three core objects are switched only by level12_Open, after flareWaitTime.
	/// </summary>
	public GameObject coreClosed;
	public GameObject coreOpen;
	public GameObject coreLines;
	
	public Transform camX;
	public Transform camY; //For moving Up and Down
	public Transform camPos;
	
	/// <summary>
	/// CheckPos reads pos and rot at index progress minus 7, so entries 1 to 5 are used and index 0
	/// is never read.
	/// </summary>
	public Transform[] pos;
	public Vector3[] rot;
	
	void Awake() { //Check progress
		// Reading the value in Awake means it is set before this object's Start runs. A missing
		// key gives 0, which falls into the all-open case.
		progress = PlayerPrefs.GetInt("cs_prism_allLevelProgress", 0);
	}
	
	
	// Use this for initialization
	void Start () {
		CheckLevels();
		CheckPos();
		CheckEnvParticles();
	}
	
	void CheckEnvParticles() {
		// Exactly one EnvParticles and Globe pair is enabled: 7 enables 08, 8 enables 09, 9
		// enables 10, 10 enables 11, and 11 or any other value enables 12. The trailing numbers
		// count the pairs in order.
		if (progress == 11) {
			level08EnvParticles.SetActive(false);//0
			level09EnvParticles.SetActive(false);//1
			level10EnvParticles.SetActive(false);//2
			level11EnvParticles.SetActive(false);//3
			level12EnvParticles.SetActive(true);//4
			
			level08Globe.SetActive(false);
			level09Globe.SetActive(false);
			level10Globe.SetActive(false);
			level11Globe.SetActive(false);
			level12Globe.SetActive(true);
		}
		else if (progress == 10) {
			level08EnvParticles.SetActive(false);//0
			level09EnvParticles.SetActive(false);//1
			level10EnvParticles.SetActive(false);//2
			level11EnvParticles.SetActive(true);//3
			level12EnvParticles.SetActive(false);//4
			
			level08Globe.SetActive(false);
			level09Globe.SetActive(false);
			level10Globe.SetActive(false);
			level11Globe.SetActive(true);
			level12Globe.SetActive(false);
		}
		else if (progress == 9) {
			level08EnvParticles.SetActive(false);//0
			level09EnvParticles.SetActive(false);//1
			level10EnvParticles.SetActive(true);//2
			level11EnvParticles.SetActive(false);//3
			level12EnvParticles.SetActive(false);//4
			
			level08Globe.SetActive(false);
			level09Globe.SetActive(false);
			level10Globe.SetActive(true);
			level11Globe.SetActive(false);
			level12Globe.SetActive(false);
		}
		else if (progress == 8) {
			level08EnvParticles.SetActive(false);//0
			level09EnvParticles.SetActive(true);//1
			level10EnvParticles.SetActive(false);//2
			level11EnvParticles.SetActive(false);//3
			level12EnvParticles.SetActive(false);//4
			
			level08Globe.SetActive(false);
			level09Globe.SetActive(true);
			level10Globe.SetActive(false);
			level11Globe.SetActive(false);
			level12Globe.SetActive(false);
		}
		else if (progress == 7) {
			level08EnvParticles.SetActive(true);//0
			level09EnvParticles.SetActive(false);//1
			level10EnvParticles.SetActive(false);//2
			level11EnvParticles.SetActive(false);//3
			level12EnvParticles.SetActive(false);//4

			level08Globe.SetActive(true);
			level09Globe.SetActive(false);
			level10Globe.SetActive(false);
			level11Globe.SetActive(false);
			level12Globe.SetActive(false);
		}
		else {
			level08EnvParticles.SetActive(false);//0
			level09EnvParticles.SetActive(false);//1
			level10EnvParticles.SetActive(false);//2
			level11EnvParticles.SetActive(false);//3
			level12EnvParticles.SetActive(true);//4

			level08Globe.SetActive(false);
			level09Globe.SetActive(false);
			level10Globe.SetActive(false);
			level11Globe.SetActive(false);
			level12Globe.SetActive(true);
		}
		
	}
	
	void CheckLevels() {
		// Worked case: progress 9 plays Ether, leaves 08 and 09 open, closes 10 with its faces
		// shown, and closes 11 and 12 with their faces hidden. Every level09 to level12 Closed
		// call is paired with FaceOn or FaceOff, because Closed does not touch the faces.
		if (progress == 11) {
			MusicEarth();
			level08_Open();
			level09_Open();
			level09_FaceOff();
			level10_Open();
			level10_FaceOff();
			level11_Open();
			level11_FaceOff();
			level12_Closed();
			level12_FaceOn();
		}
		else if (progress == 10) {
			MusicFire();
			level08_Open();
			level09_Open();
			level09_FaceOff();
			level10_Open();
			level10_FaceOff();
			level11_Closed();
			level11_FaceOn();
			level12_Closed();
			level12_FaceOff();
		}
		else if (progress == 9) {
			MusicEther();
			level08_Open();
			level09_Open();
			level09_FaceOff();
			level10_Closed();
			level10_FaceOn();
			level11_Closed();
			level11_FaceOff();
			level12_Closed();
			level12_FaceOff();
		}
		else if (progress == 8) {
			MusicWater();
			level08_Open();
			level09_Closed();
			level09_FaceOn();
			level10_Closed();
			level10_FaceOff();
			level11_Closed();
			level11_FaceOff();
			level12_Closed();
			level12_FaceOff();
		}
		else if (progress == 7) {
			MusicAir();
			level08_Closed();
			level09_Closed();
			level09_FaceOff();
			level10_Closed();
			level10_FaceOff();
			level11_Closed();
			level11_FaceOff();
			level12_Closed();
			level12_FaceOff();
		}
		else {
			// Values outside 7 to 11, including the default 0, open every arch, keep the current
			// playlist and, through level12_Open, swap the core objects.
			MusicOpen();
			level08_Open();
			level09_Open();
			level09_FaceOff();
			level10_Open();
			level10_FaceOff();
			level11_Open();
			level11_FaceOff();
			level12_Open();
			level12_FaceOff();
		}
		
	}
	
	//008
	void level08_Closed() {
		// Level 08 has no FaceOn or FaceOff. Its closed state always shows the faces and touch
		// object, and it is closed only when progress is 7, where it is the current level.
		level08Start.SetActive(true);
		level08Finish.SetActive(false);
		path04.SetActive(false);
		level08Faces.SetActive(true);
		level08Touch.SetActive(true);
		
		// Particles and flare are hidden so a closed arch shows no open effects. The implosion
		// object is left as it is.
		level08ArchParticles.SetActive(false);
		level08ArchFlare.SetActive(false);
	}
	void level08_Open() {
		level08Start.SetActive(false);
		level08Finish.SetActive(true);
		path04.SetActive(true);
		level08Faces.SetActive(false);
		//Open with a little pizaz
		StartCoroutine(TurnOn(level08ArchImplosion, archImplodeTime));
		StartCoroutine(TurnOn(level08ArchParticles, particleWaitTime));
		StartCoroutine(TurnOn(level08ArchFlare, flareWaitTime));
	}
	
	//009
	void level09_Closed() {
		// Faces and touch are left to level09_FaceOn or level09_FaceOff, which CheckLevels calls
		// next.
		level09Start.SetActive(true);
		level09Finish.SetActive(false);
		path05.SetActive(false);
		
		level09ArchParticles.SetActive(false);
		level09ArchFlare.SetActive(false);
	}
	void level09_FaceOn() {
		// Faces and touch go on and off together, so the touch object is active only while the
		// faces are shown.
		level09Faces.SetActive(true);
		level09Touch.SetActive(true);
	}
	void level09_FaceOff() {
		level09Faces.SetActive(false);
		level09Touch.SetActive(false);
	}
	void level09_Open() {
		level09Start.SetActive(false);
		level09Finish.SetActive(true);
		path05.SetActive(true);
		// Only the faces are hidden here. The touch object is switched off by the level09_FaceOff
		// call that CheckLevels makes right after each level09_Open.
		level09Faces.SetActive(false);
		//Open with a little pizaz
		StartCoroutine(TurnOn(level09ArchImplosion, archImplodeTime));
		StartCoroutine(TurnOn(level09ArchParticles, particleWaitTime));
		StartCoroutine(TurnOn(level09ArchFlare, flareWaitTime));
	}
	
	//010
	void level10_Closed() {
		level10Start.SetActive(true);
		level10Finish.SetActive(false);
		path06.SetActive(false);
		
		level10ArchParticles.SetActive(false);
		level10ArchFlare.SetActive(false);
	}
	void level10_FaceOn() {
		level10Faces.SetActive(true);
		level10Touch.SetActive(true);
	}
	void level10_FaceOff() {
		level10Faces.SetActive(false);
		level10Touch.SetActive(false);
	}
	void level10_Open() {
		level10Start.SetActive(false);
		level10Finish.SetActive(true);
		path06.SetActive(true);
		level10Faces.SetActive(false);
		//Open with a little pizaz
		StartCoroutine(TurnOn(level10ArchImplosion, archImplodeTime));
		StartCoroutine(TurnOn(level10ArchParticles, particleWaitTime));
		StartCoroutine(TurnOn(level10ArchFlare, flareWaitTime));
	}
	
	//011
	void level11_Closed() {
		level11Start.SetActive(true);
		level11Finish.SetActive(false);
		path07.SetActive(false);
		
		level11ArchParticles.SetActive(false);
		level11ArchFlare.SetActive(false);
	}
	void level11_FaceOn() {
		level11Faces.SetActive(true);
		level11Touch.SetActive(true);
	}
	void level11_FaceOff() {
		level11Faces.SetActive(false);
		level11Touch.SetActive(false);
	}
	void level11_Open() {
		level11Start.SetActive(false);
		level11Finish.SetActive(true);
		path07.SetActive(true);
		level11Faces.SetActive(false);
		//Open with a little pizaz
		StartCoroutine(TurnOn(level11ArchImplosion, archImplodeTime));
		StartCoroutine(TurnOn(level11ArchParticles, particleWaitTime));
		StartCoroutine(TurnOn(level11ArchFlare, flareWaitTime));
	}
	
	//012
	void level12_Closed() {
		level12Start.SetActive(true);
		level12Finish.SetActive(false);
		path08.SetActive(false);
		
		level12ArchParticles.SetActive(false);
		level12ArchFlare.SetActive(false);
	}
	void level12_FaceOn() {
		level12Faces.SetActive(true);
		level12Touch.SetActive(true);
	}
	void level12_FaceOff() {
		level12Faces.SetActive(false);
		level12Touch.SetActive(false);
	}
	void level12_Open() {
		level12Start.SetActive(false);
		level12Finish.SetActive(true);
		path08.SetActive(true);
		level12Faces.SetActive(false);
		//Open with a little pizaz
		StartCoroutine(TurnOn(level12ArchImplosion, archImplodeTime));
		StartCoroutine(TurnOn(level12ArchParticles, particleWaitTime));
		StartCoroutine(TurnOn(level12ArchFlare, flareWaitTime));
		
		// The core swap uses the flare delay, so the core opens in the same frame as the flare.
		// This runs only when progress is outside 7 to 11.
		StartCoroutine(TurnOff(coreClosed, flareWaitTime));
		StartCoroutine(TurnOn(coreOpen, flareWaitTime));
		StartCoroutine(TurnOn(coreLines, flareWaitTime));
	}
	
	IEnumerator TurnOn(GameObject obj, float waitTime) {
		// The coroutine belongs to this component, so deactivating this object before the wait
		// ends stops it, and the target object is never switched.
		yield return new WaitForSeconds(waitTime);
		obj.SetActive(true);
	}
	IEnumerator TurnOff(GameObject obj, float waitTime) {
		yield return new WaitForSeconds(waitTime);
		obj.SetActive(false);
	}
	
	void CheckPos() {
		if (progress > 7) {//it means you have competed the first 8 or more 
			int p = Mathf.Min(progress, 12); //limit the number to at most 12
			// Worked case: progress 8 uses pos[1], progress 11 uses pos[4], and 12 or more is
			// clamped to pos[5], so pos and rot need six entries. At 7 or below, the camera stays
			// where the scene placed it.
			camPos.position = pos[p-7].position;
			// Only rot.y goes to camY and only rot.x goes to camX, each as a local rotation. rot.z
			// is ignored.
			camY.localEulerAngles = new Vector3(0,rot[p-7].y,0);
			camX.localEulerAngles = new Vector3(rot[p-7].x,0,0);
		}
	}
	
	void MusicFire() {
		// The playlists follow progress: 7 plays Air, 8 Water, 9 Ether, 10 Fire and 11 Earth.
		DarkTonic.MasterAudio.MasterAudio.ChangePlaylistByName("Fire", true);
		Debug.Log("Music Fire");
	}
	void MusicEarth() {
		DarkTonic.MasterAudio.MasterAudio.ChangePlaylistByName("Earth", true);
		Debug.Log("Music Earth");
	}
	void MusicAir() {
		DarkTonic.MasterAudio.MasterAudio.ChangePlaylistByName("Air", true);
		Debug.Log("Music Air");
	}
	void MusicWater() {
		DarkTonic.MasterAudio.MasterAudio.ChangePlaylistByName("Water", true);
		Debug.Log("Music Water");
	}
	void MusicEther() {
		DarkTonic.MasterAudio.MasterAudio.ChangePlaylistByName("Ether", true);
		Debug.Log("Music Ether");
	}
	void MusicOpen() {
		// This only logs, so whichever playlist was already playing continues.
		Debug.Log("Music Open");
	}
}
