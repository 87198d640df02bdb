/*
 * Drives the menu components through a scene host. Each test builds a Scene and sets component
 * fields in the callbacks given to Make and Add before Load. It then advances time with Host.Frame
 * or Host.Run and checks the records the fakes keep: played sounds, muted buses, shown messages,
 * shares, saved images and PlayerPrefs. Cheat, PauseMenu and Camera build the shared scenes.
 * Resumed holds the checks that every way out of the pause menu must pass. Each timed check sits
 * just before and just after the moment the component is expected to act.
 */
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Flattens every popup that AndroidMessage recorded into "title: message" strings, such as
	/// "Screenshot: Saved!", so a whole sequence can be compared in one Equal.
	/// </summary>
	static IEnumerable<string> Messages() { return AndroidMessage.Shown.Select(m => m.title + ": " + m.message); }

	/// <summary>
	/// The menu object is created without the inactive flag. The first assertion of the next test
	/// therefore shows that MenuCheat hides the menu itself when it loads.
	/// </summary>
	static MenuCheat Cheat(out GameObject menu)
	{
		Scene s = new Scene();
		GameObject cheatMenu = menu = s.Obj("cheatMenu");
		MenuCheat c = s.Make<MenuCheat>(m => m.cheatMenu = cheatMenu);
		s.Load();
		return c;
	}

	[Fact]
	public void CheatMenuOpensOnceBothButtonsArePressedFiveTimes()
	{
		MenuCheat c = Cheat(out GameObject menu);
		Assert.False(menu.activeSelf);
		// Button 1 gets five clicks with a frame after each, then button 2 gets four. After nine
		// clicks the menu is still hidden, and the fifth press of button 2 opens it on the next
		// frame.
		for (int i = 0; i < 5; i++) { c.ClickButton1(); Host.Frame(); }
		for (int i = 0; i < 4; i++) c.ClickButton2();
		Host.Frame();
		Assert.False(menu.activeSelf);
		c.ClickButton2();
		Host.Frame();
		Assert.True(menu.activeSelf);
	}

	[Fact]
	public void CheatCountsStartAgainAndTheMenuHidesWheneverItIsEnabled()
	{
		MenuCheat c = Cheat(out GameObject menu);
		// The counts are brought to one press short of opening, then the cheat object is disabled
		// and enabled again. The fifth press of button 2 then opens nothing, so the counts start
		// over on enable.
		for (int i = 0; i < 5; i++) c.ClickButton1();
		for (int i = 0; i < 4; i++) c.ClickButton2();
		c.gameObject.SetActive(false);
		c.gameObject.SetActive(true);
		c.ClickButton2();
		Host.Frame();
		Assert.False(menu.activeSelf);
		// The menu is shown by hand, then the cheat object is cycled off and on. The menu is
		// hidden again, so every enable hides it.
		menu.SetActive(true);
		c.gameObject.SetActive(false);
		c.gameObject.SetActive(true);
		Assert.False(menu.activeSelf);
	}

	// The pause menu: Enable shows `shown`, its SendMessage tells an EnableObj to show `told` (a null entry
	// is skipped), DisableMultipleObj hides `shown` 0.5 s after a resume.
	static MenuPause PauseMenu(out GameObject shown, out GameObject told)
	{
		Scene s = new Scene();
		// Pausing turns off this EasyTouch instance's enable flag, and Resumed checks that it
		// comes back on.
		s.Make<EasyTouch>(null, "EasyTouch");
		// Both objects start inactive, so seeing them active after Pause proves that the EnableObj
		// and the SendMessage target were reached.
		GameObject objs = shown = s.Obj("pauseObjects", null, false), target = told = s.Obj("told", null, false);
		EnableObj teller = s.Make<EnableObj>(e => e.obj = new[] { target });
		GameObject go = s.Obj("MenuPause");
		go.AddComponent<RectTransform>();
		MenuPause p = s.Add<MenuPause>(go, m =>
		{
			m.startScaleX = m.startScaleY = 1;
			// The end values 100, 50 and 2 are what Pause moves the RectTransform to. They give
			// anchoredPosition3D (100, 50, 0) and localScale (2, 2, 1), with Z scale left at 1.
			m.endPosX = 100; m.endPosY = 50; m.endScaleX = m.endScaleY = 2;
			m.enable = s.Make<EnableObj>(e => e.obj = new[] { objs });
			// The 0.5 s wait is the moment Resumed times around. The null second entry checks that
			// DisableMultipleObj passes over a missing object.
			m.disable = s.Make<DisableMultipleObj>(d => { d.obj = new[] { objs, null }; d.waitTime = 0.5f; });
			m.send = s.Make<SendMessage>(x => { x.componentName = new Component[] { null, teller }; x.methodName = new[] { "Enable", "Enable" }; });
		});
		s.Load();
		// The extra frame runs a first update before any test presses a key or calls Pause.
		Host.Frame();
		return p;
	}

	/// <summary>
	/// A resume restores the paused flag, time scale 1, touch input, position zero and scale 1. The
	/// paused objects stay active at 0.45 s and are hidden by 0.55 s.
	/// </summary>
	static void Resumed(MenuPause p, GameObject shown)
	{
		Assert.False(p.isPaused);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(EasyTouch.Instances[0].enable);
		Assert.Equal(Vector3.zero, ((RectTransform)p.transform).anchoredPosition3D);
		Assert.Equal(new Vector3(1, 1, 1), p.transform.localScale);
		Host.Run(0.45f);
		Assert.True(shown.activeSelf);
		Host.Run(0.1f);
		Assert.False(shown.activeSelf);
	}

	[Fact]
	public void PauseFreezesShowsAndSendsThenPauseAgainResumesAndHidesAfterTheWait()
	{
		MenuPause p = PauseMenu(out GameObject shown, out GameObject told);
		p.Pause();
		Assert.True(p.isPaused);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(EasyTouch.Instances[0].enable);
		Assert.True(shown.activeSelf && told.activeSelf);
		Assert.Equal(new Vector3(100, 50, 0), ((RectTransform)p.transform).anchoredPosition3D);
		Assert.Equal(new Vector3(2, 2, 1), p.transform.localScale);
		// A second passes while the time scale is zero, and the objects stay shown. Waiting alone
		// never hides them.
		Host.Run(1f);
		Assert.True(shown.activeSelf);
		// A second Pause while already paused resumes the game.
		p.Pause();
		Resumed(p, shown);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void EscapeResumesOnlyWhilePausedAndUnPauseResumesToo()
	{
		MenuPause p = PauseMenu(out GameObject shown, out _);
		// Escape before any pause leaves the menu unpaused and silent. Only while paused does
		// Escape resume and play "sfx_square_unlock".
		Host.PressKey(KeyCode.Escape);
		Assert.False(p.isPaused);
		Assert.Empty(MasterAudio.SoundsPlayed);
		p.Pause();
		Host.PressKey(KeyCode.Escape);
		Assert.Equal(new[] { "sfx_square_unlock" }, MasterAudio.SoundsPlayed);
		Resumed(p, shown);
		p.Pause();
		// UnPause takes the same way back, so Resumed holds after it too.
		p.UnPause();
		Resumed(p, shown);
	}

	[Fact]
	public void SoundAndMusicSwitchesStartOnAndEachToggleMutesOrUnmutesSwapsAndSaves()
	{
		Scene s = new Scene();
		// The lit objects start inactive and the dim ones active, the opposite of the expected
		// state. This proves that each component sets both objects from the saved choice when it
		// loads.
		GameObject[] o = { s.Obj("soundLit", null, false), s.Obj("soundDim"), s.Obj("musicLit", null, false), s.Obj("musicDim") };
		MenuSoundOff sound = s.Make<MenuSoundOff>(m => { m.lit = o[0]; m.dim = o[1]; });
		MenuMusicOff music = s.Make<MenuMusicOff>(m => { m.lit = o[2]; m.dim = o[3]; });
		s.Load();
		Assert.True(sound.lit.activeSelf && !sound.dim.activeSelf && music.lit.activeSelf && !music.dim.activeSelf);
		Assert.Empty(MasterAudio.MutedBuses);
		Assert.False(MasterAudio.PlaylistsMuted);
		sound.SoundToggle();
		music.MusicToggle();
		Assert.Equal(new[] { "sfx" }, MasterAudio.MutedBuses);
		Assert.True(MasterAudio.PlaylistsMuted);
		Assert.True(!sound.lit.activeSelf && sound.dim.activeSelf && !music.lit.activeSelf && music.dim.activeSelf);
		// With no key, the default of 1 means on. After one toggle each, the two reads sum to 0,
		// so both keys were written as 0 and are not just missing.
		Assert.Equal(0, PlayerPrefs.GetInt("cs_prism_sound", 1) + PlayerPrefs.GetInt("cs_prism_music", 1));
		sound.SoundToggle();
		music.MusicToggle();
		Assert.Empty(MasterAudio.MutedBuses);
		Assert.False(MasterAudio.PlaylistsMuted);
		Assert.True(sound.lit.activeSelf && music.lit.activeSelf);
		// Toggling back stores 1 in each key, so the sum is 2.
		Assert.Equal(2, PlayerPrefs.GetInt("cs_prism_sound") + PlayerPrefs.GetInt("cs_prism_music"));
	}

	[Fact]
	public void SavedOffChoiceStartsSoundAndMusicMutedAndDim()
	{
		Scene s = new Scene();
		// The off choice is saved before Load, so both components read it at start. The objects
		// are again arranged opposite to the expected result.
		PlayerPrefs.SetInt("cs_prism_sound", 0);
		PlayerPrefs.SetInt("cs_prism_music", 0);
		GameObject[] o = { s.Obj("soundLit"), s.Obj("soundDim", null, false), s.Obj("musicLit"), s.Obj("musicDim", null, false) };
		MenuSoundOff sound = s.Make<MenuSoundOff>(m => { m.lit = o[0]; m.dim = o[1]; });
		MenuMusicOff music = s.Make<MenuMusicOff>(m => { m.lit = o[2]; m.dim = o[3]; });
		s.Load();
		Assert.True(MasterAudio.MutedBuses.Contains("sfx") && MasterAudio.PlaylistsMuted);
		Assert.True(sound.dim.activeSelf && !sound.lit.activeSelf && music.dim.activeSelf && !music.lit.activeSelf);
		sound.SoundToggle();
		music.MusicToggle();
		Assert.False(MasterAudio.MutedBuses.Contains("sfx") || MasterAudio.PlaylistsMuted);
	}

	/// <summary>
	/// An Image with a fade to clear. The camera checks read its fade flag to tell whether a white
	/// flash started.
	/// </summary>
	static GameObject White(Scene s, string name)
	{
		GameObject w = s.Obj(name);
		s.Add<Image>(w);
		s.Add<MenuImageFadeEnable>(w, f => f.endColor = Color.clear);
		return w;
	}

	/// <summary>
	/// The menu starts shown, and the share menu, flash and buttons start hidden. offTime 0.25 is
	/// the flash length: the flash is still on at 0.2 s and off at 0.3 s.
	/// </summary>
	static MenuCamera Camera()
	{
		Scene s = new Scene();
		MenuCamera c = s.Make<MenuCamera>(m =>
		{
			m.menu = s.Obj("menu");
			m.shareMenu = s.Obj("shareMenu", null, false);
			m.flash = s.Obj("flash", null, false);
			m.buttons = s.Obj("buttons", null, false);
			m.menuWhite = White(s, "menuWhite");
			m.white = new[] { White(s, "white0"), White(s, "white1") };
			m.offTime = 0.25f;
		});
		s.Load();
		Host.Frame();
		return c;
	}

	[Fact]
	public void ScreenShotFlashesOnUnscaledTimeAndSaveShotSavesToTheGalleryThenBringsTheMenuBack()
	{
		MenuCamera c = Camera();
		Time.timeScale = 0f;	// taken from the pause menu
		c.ScreenShot();
		Assert.True(!c.menu.activeSelf && c.shareMenu.activeSelf && c.flash.activeSelf);
		Assert.Equal(new[] { "sfx_camera" }, MasterAudio.SoundsPlayed);
		// The flash ends between 0.2 and 0.3 s even with the time scale at zero, so MenuCamera
		// waits on unscaled time.
		Host.Run(0.2f);
		Assert.True(c.flash.activeSelf);
		Assert.All(c.white, w => Assert.True(w.GetComponent<MenuImageFadeEnable>().fade));
		Host.Run(0.1f);
		Assert.False(c.flash.activeSelf);
		c.SaveShot();
		// No permission was granted, so saving first asks for external storage writes. The capture
		// itself is taken on the next frame.
		Assert.Equal(new[] { AN_ManifestPermission.WRITE_EXTERNAL_STORAGE }, PermissionsManager.Requested);
		Assert.False(c.shareMenu.activeSelf);
		Host.Frame();
		Assert.Equal(new[] { "Screenshot" }, AndroidCamera.instance.SavedImages);
		Assert.Equal(new[] { "Screenshot: Saved!" }, Messages());
		Assert.False(c.menu.activeSelf);	// not in the capture's frame
		// After 0.05 s more, the menu and buttons come back and the menu white starts its fade.
		Host.Run(0.05f);
		Assert.True(c.menu.activeSelf && c.buttons.activeSelf && c.menuWhite.GetComponent<MenuImageFadeEnable>().fade);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TwitterAndFacebookShareTheScreenWithASayingAndPostResultsShowMessages()
	{
		MenuCamera c = Camera();
		// The permission is granted up front, so neither share asks for it again, which the empty
		// Requested list confirms.
		PermissionsManager.Grant(AN_ManifestPermission.WRITE_EXTERNAL_STORAGE);
		c.ScreenShot();
		c.Twitter();
		Host.Run(0.05f);
		c.ScreenShot();
		c.Facebook();
		Host.Run(0.05f);
		Assert.Empty(PermissionsManager.Requested);
		Assert.Equal(new[] { "twi", "insta" }, AndroidSocialGate.Shares.Select(x => x.packageNamePattern));
		Assert.All(AndroidSocialGate.Shares, x =>
		{
			Assert.Equal("Share", x.caption);
			// The message is a capitalised saying with no '#', ending in '.' or '?', then a fixed
			// tag and address. Each texture is a 720 by 1280 capture.
			Assert.Matches(@"^[A-Z][^#]+[.?] #_PRISM melnomex\.com$", x.message);
			Assert.Equal((720, 1280), (x.textureWidth, x.textureHeight));
		});
		Assert.True(c.menu.activeSelf && !c.shareMenu.activeSelf);
		// Each completion, success or failure, adds exactly one popup, in the order of the calls.
		AndroidTwitterManager.instance.CompletePost(true);
		AndroidTwitterManager.instance.CompletePost(false);
		AndroidInstagramManager.CompletePost(InstagramPostResult.Success);
		AndroidInstagramManager.CompletePost(InstagramPostResult.Failed);
		Assert.Equal(new[] { "Twitter: Post Success!", "Twitter: Failed to post image", "Instagram: Post Success!", "Instagram: Failed to post image" }, Messages());
	}

	[Fact]
	public void EscapeCancelsTheShotAndBringsTheMenuBack()
	{
		MenuCamera c = Camera();
		c.ScreenShot();
		// Escape in the share menu cancels the shot. One frame later the menu and buttons are
		// back, the unlock sound follows the camera sound, and nothing is shared or saved.
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.True(c.menu.activeSelf && c.buttons.activeSelf && !c.shareMenu.activeSelf);
		Assert.Equal(new[] { "sfx_camera", "sfx_square_unlock" }, MasterAudio.SoundsPlayed);
		Assert.Empty(AndroidSocialGate.Shares);
		Assert.Empty(AndroidCamera.instance.SavedImages);
	}

	[Theory]
	[InlineData(AndroidDialogResult.RATED)]
	[InlineData(AndroidDialogResult.REMIND)]
	[InlineData(AndroidDialogResult.DECLINED)]
	public void RatePopUpShowsThreeSecondsAfterLoadUntilAnAnswerIsSaved(AndroidDialogResult answer)
	{
		Scene s = new Scene();
		s.Make<IOSRate>();
		s.Load();
		// The pop-up is absent at 2.9 s and open by 3.1 s, so it appears about three seconds after
		// load.
		Host.Run(2.9f);
		Assert.Empty(AndroidRateUsPopUp.Open);
		Host.Run(0.2f);
		Assert.Single(AndroidRateUsPopUp.Open).Answer(answer);
		// Each of the three answers stores 1 under cs_prism_rate.
		Assert.Equal(1, PlayerPrefs.GetInt("cs_prism_rate"));
		Application.LoadLevel("prism_title");
		new GameObject("IOSRate").AddComponent<IOSRate>();	// the next load, the answer saved
		// Four seconds is past the three-second delay, so the empty Open list shows that the saved
		// answer stops the pop-up.
		Host.Run(4f);
		Assert.Empty(AndroidRateUsPopUp.Open);
	}

	[Fact]
	public void QualityCheckHalfASecondAfterStartPicksLowUnder25FpsElseHighAndSavesIt()
	{
		// Each case is a frame length with the expected flag and level. Frames of 0.1 s and 0.05 s
		// run at 10 and 20 fps, both under 25, which gives flag 1 and level 0. The host's default
		// frame gives flag 0 and level 5.
		foreach ((float frame, int low, int level) in new[] { (0.1f, 1, 0), (0.05f, 1, 0), (Host.DefaultDeltaTime, 0, 5) })
		{
			Scene s = new Scene();
			// Level 2 is neither expected result, so the check has to set the level in every case.
			QualitySettings.SetQualityLevel(2);
			IOSDeviceCheck device = s.Make<IOSDeviceCheck>();
			s.Make<SetFPSQuality>(q => q.deviceCheck = device);
			s.Load();
			// No key exists at 0.45 s; by 0.6 s the half-second check has run and saved.
			Host.Run(0.45f, frame);
			Assert.False(PlayerPrefs.HasKey("cs_prism_lowquality"));
			Host.Run(0.15f, frame);
			Assert.Equal(low, PlayerPrefs.GetInt("cs_prism_lowquality"));
			Assert.Equal(level, QualitySettings.GetQualityLevel());
		}
	}

	[Fact]
	public void SavingProgressRaisesSetsTheCurrentLevelAndResetZeroesItsKeys()
	{
		Scene s = new Scene();
		PlayerPrefsSaveInt save = s.Make<PlayerPrefsSaveInt>(p => { p.prefName = new[] { "cs_prism_allLevelProgress", "cs_prism_galaxy01Level01Progress" }; p.saveNum = new[] { 4, 1 }; });
		PlayerPrefsCurrentLevel current = s.Make<PlayerPrefsCurrentLevel>(p => p.level = 2);
		ResetPlayerPrefs reset = s.Make<ResetPlayerPrefs>(p => p.prefNames = new[] { "cs_prism_allLevelProgress", "cs_prism_galaxy01CurrentLevel" });
		s.Load();
		// The saved 3 is below the configured 4, so SavePrefs raises it. Level01Progress has no
		// key and gets 1, and SaveCurrentLevel writes 2 to cs_prism_galaxy01CurrentLevel.
		PlayerPrefs.SetInt("cs_prism_allLevelProgress", 3);
		save.SavePrefs();
		current.SaveCurrentLevel();
		Assert.Equal((4, 1, 2), (PlayerPrefs.GetInt("cs_prism_allLevelProgress"), PlayerPrefs.GetInt("cs_prism_galaxy01Level01Progress"), PlayerPrefs.GetInt("cs_prism_galaxy01CurrentLevel")));
		reset.ResetPrefs();
		// The reset keys read 0 rather than the fallback 9, so they are written as zero and not
		// deleted. Level01Progress is not listed and keeps 1.
		Assert.Equal((0, 1, 0), (PlayerPrefs.GetInt("cs_prism_allLevelProgress", 9), PlayerPrefs.GetInt("cs_prism_galaxy01Level01Progress"), PlayerPrefs.GetInt("cs_prism_galaxy01CurrentLevel", 9)));
	}

	[Fact]
	public void SavePrefsNeverLowersASavedValueButSaveWritesAnyway()
	{
		Scene s = new Scene();
		PlayerPrefsSaveInt save = s.Make<PlayerPrefsSaveInt>(p => { p.prefName = new[] { "cs_prism_allLevelProgress" }; p.saveNum = new[] { 4 }; });
		s.Load();
		// The saved 9 is above the configured 4. SavePrefs leaves it alone, while Save overwrites
		// it with 4.
		PlayerPrefs.SetInt("cs_prism_allLevelProgress", 9);
		save.SavePrefs();
		Assert.Equal(9, PlayerPrefs.GetInt("cs_prism_allLevelProgress"));
		save.Save();
		Assert.Equal(4, PlayerPrefs.GetInt("cs_prism_allLevelProgress"));
	}

	[Fact]
	public void TitleMakesNumLinesCopiesOfItsLineBetweenMinAndMaxDistance()
	{
		Scene s = new Scene();
		GameObject line = s.Obj("Line");
		s.Make<TitleCreateLines>(t => { t.line = line; t.numLines = 12; t.minDist = 5; t.maxDist = 10; });
		s.Load();
		List<GameObject> copies = new List<GameObject>();
		// Find returns one clone at a time. Renaming each counted clone lets the loop reach the
		// next one until none is left.
		for (GameObject c; (c = GameObject.Find("Line(Clone)")) != null; c.name = "counted") copies.Add(c);
		Assert.Equal(12, copies.Count);
		// Every clone's distance from the origin lies between 5 and 10, with a small margin for
		// float rounding.
		Assert.All(copies, c => Assert.InRange(c.transform.position.magnitude, 5f - 1e-4f, 10f + 1e-4f));
	}

	[Fact]
	public void ImageFadeStartsAfterItsDelayAndGoesOnInUnscaledTimeWhilePaused()
	{
		Scene s = new Scene();
		GameObject go = s.Obj("white");
		Image image = s.Add<Image>(go, i => i.color = Color.black);
		MenuImageFadeEnable fade = s.Add<MenuImageFadeEnable>(go, f => { f.delay = 0.5f; f.endColor = Color.clear; f.deltaLerpSpeed = 2f; });
		s.Load();
		// With a delay of 0.5 s, nothing changes by 0.45 s. Once started, the fade goes on at time
		// scale zero: alpha is between 0.1 and 0.9 after 0.2 s more, and 0 after another 0.4 s.
		fade.FadeColorTrue();
		Host.Run(0.45f);
		Assert.Equal(Color.black, image.color);
		Host.Run(0.1f);
		Time.timeScale = 0f;
		Host.Run(0.2f);
		Assert.InRange(image.color.a, 0.1f, 0.9f);
		Host.Run(0.4f);
		Assert.Equal(0f, image.color.a);
		fade.FadeColorTrue();	// asked again while paused: it starts over after the delay
		Host.Run(0.55f);
		// An alpha above 0.5 shortly after the restart shows the colour was set back before fading
		// again. After 1.5 s more the fade flag is cleared.
		Assert.True(image.color.a > 0.5f);
		Host.Run(1.5f);
		Assert.False(fade.fade);
	}
}
