/*
 * Keeps an effects-sound toggle in step with a saved PlayerPrefs value. Awake restores the state,
 * defaulting to on. Each toggle mutes or unmutes the MasterAudio "sfx" bus, swaps the lit and dim
 * icons, and saves 1 or 0.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class MenuSoundOff : MonoBehaviour 
{
	bool soundIsOn;
	public GameObject lit;
	public GameObject dim;



	private void Awake ()	
	{
        int isOn;
        // Only a stored 0 means off. A missing key reads as 1, so sound starts on.
        isOn = PlayerPrefs.GetInt("cs_prism_sound", 1);
        if (isOn == 0)
            SoundOff();
        else
            SoundOn();
	}

	public void SoundToggle ()
	{
		// Each call flips the state.
		if (soundIsOn)	{   SoundOff();   }		
        else				{   SoundOn();    }
	}

	void SoundOff ()	
	{
		soundIsOn = false;
		MasterAudio.MuteBus("sfx");
		lit.SetActive(false);
		dim.SetActive(true);
        PlayerPrefs.SetInt("cs_prism_sound", 0);
	}

	void SoundOn ()	
	{
		soundIsOn = true;
		MasterAudio.UnmuteBus("sfx");
		lit.SetActive(true);
		dim.SetActive(false);
        PlayerPrefs.SetInt("cs_prism_sound", 1);
	}
}
