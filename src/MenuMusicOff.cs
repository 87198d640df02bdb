/*
 * Keeps a music toggle in step with a saved PlayerPrefs value. Awake restores the saved state,
 * defaulting to on. Each toggle mutes or unmutes all MasterAudio playlists, swaps the lit and dim
 * icons, and saves 1 or 0.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class MenuMusicOff : MonoBehaviour 
{
	bool musicIsOn;
	public GameObject lit;
	public GameObject dim;


	private void Awake ()	
	{
        int isOn;
        // Any stored value other than 0, including the default 1 when nothing is saved, counts as
        // on.
        isOn = PlayerPrefs.GetInt("cs_prism_music", 1);
        if (isOn == 0)
            MusicOff();
        else
            MusicOn();
	}

	public void MusicToggle ()	
	{
		// Each call flips to the opposite state.
		if (musicIsOn)	{   MusicOff();  }
        else				{   MusicOn();   }
	}

	void MusicOff ()	
	{
		musicIsOn = false;
		MasterAudio.MuteAllPlaylists();
		lit.SetActive(false);
		dim.SetActive(true);
        PlayerPrefs.SetInt("cs_prism_music", 0);
	}

	void MusicOn ()	
	{
		musicIsOn = true;
		MasterAudio.UnmuteAllPlaylists();
		lit.SetActive(true);
		dim.SetActive(false);
        PlayerPrefs.SetInt("cs_prism_music", 1);
	}
}
