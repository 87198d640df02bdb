/*
 * Drives the galaxy level-select managers, the title menu's galaxy entries, LevelTouch and the
 * cheat level picker from values saved in PlayerPrefs. It then checks which objects are active,
 * where the camera sits, which playlist and sounds play and which scene loads. Galaxy builds a
 * manager by reflection, and Shows checks its layout before stepping time through the arch
 * timeline. On and Cam turn the scene into short strings that the theory rows can state. Entry,
 * Tap and Picker do the same job for the title entries and the picker.
 */
using System;
using System.Linq;
using System.Reflection;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests
{
	/// <summary>
	/// Key under which overall progress is saved; Galaxy's saved strings reach it as
	/// allLevelProgress.
	/// </summary>
	const string Progress = "cs_prism_allLevelProgress";

	// A galaxy manager with every field joined: arch effects, touch targets and the open core start hidden;
	// pos[i] sits at x = i + 1 with rot[i] = (10, 20, 0) * (i + 1). Saved values are "key=value" after cs_prism_.
	static Component Galaxy(Type type, string saved)
	{
		Scene s = new Scene();
		// Each space-separated key=value pair is saved as an int under the prefixed key, so
		// "allLevelProgress=5" sets Progress to 5; an empty string saves nothing.
		foreach (string kv in saved.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			PlayerPrefs.SetInt("cs_prism_" + kv.Split('=')[0], int.Parse(kv.Split('=')[1]));
		Component m = s.Obj(type.Name).AddComponent(type);
		// Fields are filled by type alone, so any GameObject or Transform field the manager
		// declares gets its own object named after the field.
		foreach (FieldInfo f in type.GetFields())
			if (f.FieldType == typeof(GameObject))
				f.SetValue(m, s.Obj(f.Name, null, !(f.Name.Contains("Arch") || f.Name.Contains("Touch") || f.Name == "coreOpen" || f.Name == "coreLines")));
			else if (f.FieldType == typeof(Transform)) f.SetValue(m, s.Obj(f.Name).transform);
		dynamic d = m;
		// These waits set the timeline Shows checks: implosion at 0.5 s, particles at 1 s and
		// flare at 2 s.
		d.archImplodeTime = 0.5f;
		d.particleWaitTime = 1f;
		d.flareWaitTime = 2f;
		d.pos = Enumerable.Range(1, 6).Select(i => { Transform t = s.Obj("pos").transform; t.position = new Vector3(i, 0, 0); return t; }).ToArray();
		d.rot = Enumerable.Range(1, 6).Select(i => new Vector3(10 * i, 20 * i, 0)).ToArray();
		// The returned manager has been loaded and has run one frame before any check.
		s.Load();
		Host.Frame();
		return m;
	}

	// The levels ("level04 level05") whose field with this ending is active.
	static string On(object m, string end)
	{
		// Level fields with this ending whose object is active, e.g. level04Finish and
		// level05Finish give "level04 level05"; none active gives an empty string.
		return string.Join(" ", m.GetType().GetFields().Where(f => f.Name.StartsWith("level") && f.Name.EndsWith(end)
			&& ((GameObject)f.GetValue(m)).activeSelf).Select(f => f.Name.Replace(end, "")));
	}

	static string Cam(dynamic m)
	{
		// Camera x, yaw and pitch, with the angles rounded to whole degrees. Placed at pos[c] with
		// rot[c], this reads c + 1, 20(c + 1) and 10(c + 1), so cam 2 gives "3 60 30".
		return m.camPos.position.x + " " + Mathf.RoundToInt(m.camY.localEulerAngles.y) + " " + Mathf.RoundToInt(m.camX.localEulerAngles.x);
	}

	// Open arches show finish and path, closed ones their start; only `face` shows faces and touch; one env
	// particle object (and globe) is on; the camera is at pos[cam] (-1: left where it was); the open arches'
	// implosion, particles and flare show at 0.5, 1 and 2 s, and the core opens with the flare where `core`.
	static void Shows(Component m, string open, string face, string env, int cam, string music, bool core)
	{
		// Every level that has a Start field; those not open must show their start.
		string[] all = m.GetType().GetFields().Where(f => f.Name.EndsWith("Start")).Select(f => f.Name.Replace("Start", "")).ToArray();
		Assert.Equal(open, On(m, "Finish"));
		// When open is empty, Split(' ') yields one empty name that matches no level, so every
		// start is expected on.
		Assert.Equal(string.Join(" ", all.Except(open.Split(' '))), On(m, "Start"));
		// One active path object per open arch.
		Assert.Equal(open.Split(' ', StringSplitOptions.RemoveEmptyEntries).Length, m.GetType().GetFields().Count(f => f.Name.StartsWith("path") && ((GameObject)f.GetValue(m)).activeSelf));
		Assert.Equal(face, On(m, "Faces"));
		Assert.Equal(face, On(m, "Touch"));
		Assert.Equal(env, On(m, "EnvParticles"));
		if (m.GetType().GetFields().Any(f => f.Name.EndsWith("Globe"))) Assert.Equal(env, On(m, "Globe"));
		// cam -1 expects the camera objects still at the origin with zero angles.
		Assert.Equal(cam < 0 ? "0 0 0" : (cam + 1) + " " + 20 * (cam + 1) + " " + 10 * (cam + 1), Cam(m));
		Assert.Equal(music, MasterAudio.CurrentPlaylistName);
		dynamic d = m;
		// Each check sits 0.05 s either side of a step, so an effect a few frames early or late
		// fails.
		Host.Run(0.45f);
		Assert.Equal("", On(m, "ArchImplosion") + On(m, "ArchParticles") + On(m, "ArchFlare"));
		Host.Run(0.1f);
		Assert.Equal(open, On(m, "ArchImplosion"));
		Assert.Equal("", On(m, "ArchParticles"));
		Host.Run(0.5f);
		Assert.Equal(open, On(m, "ArchParticles"));
		Assert.Equal("", On(m, "ArchFlare"));
		Assert.True(d.coreClosed.activeSelf && !d.coreOpen.activeSelf);
		Host.Run(1f);
		Assert.Equal(open, On(m, "ArchFlare"));
		Assert.True(d.coreClosed.activeSelf != core && d.coreOpen.activeSelf == core && d.coreLines.activeSelf == core);
		// No exception was raised while the frames ran.
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// Each row gives the manager type, the saved values, the open arches, the faced level, the
	/// level with environment particles, the camera slot and the playlist name.
	/// </summary>
	[Theory]
	[InlineData(typeof(Galaxy02Manager), "allLevelProgress=5", "level04 level05", "level06", "level06", 2, "Fire")]
	[InlineData(typeof(Galaxy03Manager), "allLevelProgress=9", "level08 level09", "level10", "level10", 2, "Ether")]
	[InlineData(typeof(Galaxy01Manager_back), "galaxy01Level01Progress=1 galaxy01CurrentLevel=1 galaxy01NextLevel=1", "level01", "level02", "level02", 1, null)]
	[InlineData(typeof(Galaxy02Manager_back), "galaxy02Level04Progress=1 galaxy02Level05Progress=1 galaxy02CurrentLevel=2 galaxy02NextLevel=2", "level04 level05", "level06", "level06", 2, null)]
	public void GalaxyShowsArchesCameraParticlesAndMusicFromSavedProgress(Type type, string saved, string open, string face, string env, int cam, string music)
	{
		Shows(Galaxy(type, saved), open, face, env, cam, music, false);
	}

	/// <summary>
	/// Rows with cam -1 expect the camera left where it was, and core true expects the core to open
	/// with the flare; a null music means no playlist is current.
	/// </summary>
	[Theory]
	[InlineData(typeof(Galaxy02Manager), "allLevelProgress=3", "", "level04", "level04", 0, "Water", false)]
	[InlineData(typeof(Galaxy02Manager), "allLevelProgress=4", "level04", "level05", "level05", 1, "Ether", false)]
	[InlineData(typeof(Galaxy02Manager), "allLevelProgress=6", "level04 level05 level06", "level07", "level07", 3, "Earth", false)]
	[InlineData(typeof(Galaxy02Manager), "allLevelProgress=10", "level04 level05 level06 level07", "", "level07", 4, null, true)]
	[InlineData(typeof(Galaxy02Manager), "allLevelProgress=1", "level04 level05 level06 level07", "", "level07", -1, null, true)]
	[InlineData(typeof(Galaxy03Manager), "allLevelProgress=7", "", "level08", "level08", -1, "Air", false)]
	[InlineData(typeof(Galaxy03Manager), "allLevelProgress=8", "level08", "level09", "level09", 1, "Water", false)]
	[InlineData(typeof(Galaxy03Manager), "allLevelProgress=10", "level08 level09 level10", "level11", "level11", 3, "Fire", false)]
	[InlineData(typeof(Galaxy03Manager), "allLevelProgress=11", "level08 level09 level10 level11", "level12", "level12", 4, "Earth", false)]
	[InlineData(typeof(Galaxy03Manager), "allLevelProgress=15", "level08 level09 level10 level11 level12", "", "level12", 5, null, true)]
	[InlineData(typeof(Galaxy03Manager), "", "level08 level09 level10 level11 level12", "", "level12", -1, null, true)]
	[InlineData(typeof(Galaxy01Manager_back), "galaxy01Level03Progress=1 galaxy01NextLevel=5", "level03", "level01", "level01", 0, null, true)]
	[InlineData(typeof(Galaxy01Manager_back), "galaxy01Level01Progress=1 galaxy01Level02Progress=1 galaxy01NextLevel=2 galaxy01CurrentLevel=2", "level01 level02", "level03", "level03", 2, null, false)]
	[InlineData(typeof(Galaxy02Manager_back), "galaxy02Level04Progress=1 galaxy02NextLevel=1 galaxy02CurrentLevel=1", "level04", "level05", "level05", 1, null, false)]
	[InlineData(typeof(Galaxy02Manager_back), "galaxy02Level07Progress=1 galaxy02NextLevel=3 galaxy02CurrentLevel=3", "level07", "level04", "level07", 3, null, true)]
	[InlineData(typeof(Galaxy02Manager_back), "galaxy02NextLevel=9", "", "level04", "level04", 0, null, false)]
	public void GalaxyProgressBranchesPickArchesCameraParticlesMusicAndCore(Type type, string saved, string open, string face, string env, int cam, string music, bool core)
	{
		Shows(Galaxy(type, saved), open, face, env, cam, music, core);
	}

	// The title scene with one galaxy entry (dim and lit both on until it chooses), after its first frame.
	static dynamic Entry(Type type, int progress)
	{
		Scene s = new Scene();
		PlayerPrefs.SetInt(Progress, progress);
		s.Make<EasyTouch>(null, "EasyTouch");
		s.Make<PlaylistController>();
		// WhiteOut starts hidden with a fade speed of 0.5, so the tap's change to 1 can be seen.
		GameObject white = s.Obj("WhiteOut", null, false);
		s.Add<SpriteRenderer>(white);
		s.Add<SpriteFadeOnEnable>(white, f => f.deltaLerpSpeed = 0.5f);
		GameObject dim = s.Obj("dim"), lit = s.Obj("lit");
		Component e = s.Obj(type.Name).AddComponent(type);
		type.GetField("whiteOut").SetValue(e, white);
		// Entries without dim or lit fields skip those assignments through the null-conditional
		// call.
		type.GetField("dim")?.SetValue(e, dim);
		type.GetField("lit")?.SetValue(e, lit);
		s.Load();
		Host.Frame();
		return e;
	}

	/// <summary>
	/// Character 9 of the type name is the digit after "MenuLevel", so MenuLevel4_gamma receives
	/// GoToLevel4.
	/// </summary>
	static void Tap(dynamic entry) { ((Component)entry).SendMessage("GoToLevel" + entry.GetType().Name[9]); }

	[Theory]
	[InlineData(typeof(MenuLevel3), 0, "levelSelect_galaxy1")]
	[InlineData(typeof(MenuLevel3_gamma), 0, "levelSelect_galaxy1_gamma")]
	[InlineData(typeof(MenuLevel4), 3, "levelSelect_galaxy2")]
	[InlineData(typeof(MenuLevel4_gamma), 3, "levelSelect_galaxy2_gamma")]
	[InlineData(typeof(MenuLevel5), 7, "levelSelect_galaxy3")]
	[InlineData(typeof(MenuLevel5_gamma), 7, "levelSelect_galaxy3_gamma")]
	[InlineData(typeof(MenuLevel6), 12, "chapter16_globe")]
	[InlineData(typeof(MenuLevel6_gamma), 12, "chapter16_globe_gamma")]
	public void TitleEntryLitFromProgressFadesOutAndLoadsItsSceneTwoSecondsAfterATap(Type type, int progress, string scene)
	{
		dynamic e = Entry(type, progress);
		// Types with no lit field have no locked state and must react to a tap at any progress.
		bool alwaysOpen = type.GetField("lit") == null;
		Assert.True(alwaysOpen || e.lit.activeSelf && !e.dim.activeSelf);
		// timeScale is zeroed beforehand to check that the tap restores it to 1.
		Time.timeScale = 0f;
		Tap(e);
		Assert.True(e.whiteOut.activeSelf);
		Assert.Equal(1f, e.whiteOut.GetComponent<SpriteFadeOnEnable>().deltaLerpSpeed);
		Assert.False(EasyTouch.Instances[0].enable);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(alwaysOpen ? new string[0] : new[] { "sfx_square_unlock" }, MasterAudio.SoundsPlayed);	// MenuLevel3s play none
		// The music has faded to volume 0 by 1 s, and the scene loads between 1.9 s and 2.05 s
		// after the tap.
		Host.Run(1f);
		Assert.Equal(0f, PlaylistController.Instances[0].PlaylistVolume);
		Host.Run(0.9f);
		Assert.Equal("", Application.loadedLevelName);
		Host.Run(0.15f);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData(typeof(MenuLevel4), 2)]
	[InlineData(typeof(MenuLevel4_gamma), 2)]
	[InlineData(typeof(MenuLevel5), 6)]
	[InlineData(typeof(MenuLevel5_gamma), 6)]
	[InlineData(typeof(MenuLevel6), 11)]
	[InlineData(typeof(MenuLevel6_gamma), 11)]
	public void TitleEntryBelowItsProgressIsDimAndIgnoresTaps(Type type, int progress)
	{
		// Progress one below each entry's unlocking value in the previous theory leaves it dim,
		// and a tap then changes nothing for three seconds.
		dynamic e = Entry(type, progress);
		Assert.True(e.dim.activeSelf && !e.lit.activeSelf);
		Tap(e);
		Host.Run(3f);
		Assert.False(e.whiteOut.activeSelf);
		Assert.True(EasyTouch.Instances[0].enable);
		Assert.Empty(MasterAudio.SoundsPlayed);
		Assert.Equal(1f, PlaylistController.Instances[0].PlaylistVolume);
		Assert.Equal("", Application.loadedLevelName);
	}

	[Fact]
	public void LevelTouchLoadsItsLevelOnTheSecondTouch()
	{
		Scene s = new Scene();
		// The first LevelLightOn only arms the touch; the second loads levelToLoad.
		LevelTouch t = s.Make<LevelTouch>(l => l.levelToLoad = "chapter7_water");
		s.Load();
		t.LevelLightOn();
		Assert.Equal("", Application.loadedLevelName);
		t.LevelLightOn();
		Assert.Equal("chapter7_water", Application.loadedLevelName);
	}

	[Fact]
	public void LevelLightOffBetweenTouchesDisarmsLevelTouch()
	{
		Scene s = new Scene();
		LevelTouch t = s.Make<LevelTouch>(l => l.levelToLoad = "chapter7_water");
		s.Load();
		t.LevelLightOn();
		// LevelLightOff clears the armed state, so the next touch counts as a first one again.
		t.LevelLightOff();
		t.LevelLightOn();
		Assert.Equal("", Application.loadedLevelName);
	}

	static dynamic Picker(Type type, int saved)
	{
		Scene s = new Scene();
		PlayerPrefs.SetInt(Progress, saved);
		dynamic p = s.Obj(type.Name).AddComponent(type);
		// The picker shows the saved progress in this text as soon as it loads.
		p.text = s.Make<Text>();
		s.Load();
		return p;
	}

	[Theory]
	[InlineData(typeof(MenuCheatLevel), "chapter8_ether")]
	[InlineData(typeof(MenuCheatLevel_gamma), "chapter8_ether_gamma")]
	public void CheatLevelPickerStepsFromSavedProgressAndGoSavesAndLoadsTheLevel(Type type, string scene)
	{
		// From 4, add, add, minus gives 5; CheatLevelGo saves it as progress and loads its scene.
		dynamic p = Picker(type, 4);
		Assert.Equal("4", p.text.text);
		p.CheatLevelAdd();
		p.CheatLevelAdd();
		p.CheatLevelMinus();
		Assert.Equal("5", p.text.text);
		p.CheatLevelGo();
		Assert.Equal(5, PlayerPrefs.GetInt(Progress));
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Theory]
	[InlineData(typeof(MenuCheatLevel), "")]
	[InlineData(typeof(MenuCheatLevel_gamma), "_gamma")]
	public void CheatLevelPickerStaysWithin0To13AndMapsEveryLevelToItsScene(Type type, string suffix)
	{
		// The index is the level number, and each scene name gets the type's suffix.
		string[] scenes = { "prism_title", "chapter1_fire_v02", "chapter3_earth_v02", "chapter5_air_v02", "chapter7_water", "chapter8_ether",
			"chapter9_fire_v3", "chapter10_earth", "chapter11_air", "chapter12_water", "chapter13_ether", "chapter14_fire", "chapter15_earth", "chapter16_globe" };
		for (int level = 0; level < scenes.Length; level++)
		{
			Picker(type, level).CheatLevelGo();
			Assert.Equal(scenes[level] + suffix, Application.loadedLevelName);
		}
		// Minus at 0 and Add at 13 leave the value unchanged.
		dynamic p = Picker(type, 0);
		p.CheatLevelMinus();
		Assert.Equal("0", p.text.text);
		p = Picker(type, 13);
		p.CheatLevelAdd();
		Assert.Equal("13", p.text.text);
		p = Picker(type, 20);	// a saved value past 13 is unmatched: the title scene
		// Add leaves an out-of-range value where it is rather than clamping it to 13, which would
		// have loaded the globe scene.
		p.CheatLevelAdd();
		p.CheatLevelGo();
		Assert.Equal(20, PlayerPrefs.GetInt(Progress));
		Assert.Equal("prism_title" + suffix, Application.loadedLevelName);
	}
}
