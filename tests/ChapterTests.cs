using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

/// <summary>Each chapter manager played from the first camera turn to the load of its next scene.</summary>
public class ChapterTests
{
	// Shown from the start: the camera rig, the crystals that animate or swap out, the shake and flare
	// holders, what a step turns off, and the arch faces that fade. Everything else waits hidden.
	static readonly string[] Shown = { "camRot", "camRotX", "cam", "camZoom", "crystal", "botCrystal", "crystalTop", "crystalBot", "camShake", "flare", "topface", "objSwapOff", "archfaces" };
	static readonly string[] Animated = { "camRot", "camRotX", "cam", "camZoom", "crystal", "botCrystal", "midScaler", "moveIn" };

	class Chapter
	{
		public MonoBehaviour m;
		public readonly List<GameObject> hidden = new List<GameObject>();
		public PlaylistController music;
		public GameObject this[string field] { get { return (GameObject)m.GetType().GetField(field).GetValue(m); } }
	}

	static GameObject Part(Scene s, Chapter c, string field, string name)
	{
		bool shown = Shown.Contains(field);
		GameObject go = s.Obj(name, null, shown);
		if (!shown) c.hidden.Add(go);
		if (Animated.Contains(field)) { s.Add<Animator>(go); s.Add<RunAnimation>(go); }
		if (field == "archfaces") { s.Add<Renderer>(go); s.Add<FaceObjColorOnEnable>(go); s.Add<FaceObjFadeArch>(go); s.Add<FaceObjFadeArchOff>(go); }
		if (field == "camShake") s.Add<ScreenShake>(go);
		if (field == "flare") { go.transform.localScale = new Vector3(2, 2, 2); s.Add<FlareScaleOn>(go).scaleTime = 0.2f; }
		return go;
	}

	/// <summary>The manager on its scene object, its fields filled as the chapter's scene fills them.</summary>
	static Chapter Build<T>(Scene s, bool drag) where T : MonoBehaviour
	{
		Chapter c = new Chapter { m = s.Make<T>() };
		FieldInfo[] fields = typeof(T).GetFields();
		foreach (FieldInfo f in fields)
		{
			if (f.FieldType == typeof(GameObject)) f.SetValue(c.m, Part(s, c, f.Name, f.Name));
			else if (f.FieldType == typeof(GameObject[])) f.SetValue(c.m, Enumerable.Range(0, f.Name == "glow" ? 8 : 3).Select(i => Part(s, c, f.Name, f.Name + i)).ToArray());
			else if (f.FieldType == typeof(string)) f.SetValue(c.m, "next_" + typeof(T).Name);
			else if (f.FieldType == typeof(float) && f.Name.Contains("Time")) f.SetValue(c.m, f.Name == "shakeTime" ? 1f : 0.1f);
			else if (f.Name == "shakeAmt") f.SetValue(c.m, 1f);
		}
		foreach (FieldInfo f in fields.Where(f => typeof(Component).IsAssignableFrom(f.FieldType)))
		{
			// face4Enable and the like sit switched off on their face; the others on objects of their own.
			bool onFace = f.FieldType == typeof(FaceObjColorOnEnable);
			GameObject go = onFace ? c[f.Name.Replace("Enable", "")] : s.Obj(f.Name);
			if (onFace) s.Add<Renderer>(go);
			Behaviour b = (Behaviour)go.AddComponent(f.FieldType);
			b.enabled = !onFace;
			// Serialized arrays are empty, never null.
			foreach (FieldInfo a in f.FieldType.GetFields().Where(a => a.FieldType.IsArray))
				a.SetValue(b, Array.CreateInstance(a.FieldType.GetElementType(), 0));
			f.SetValue(c.m, b);
		}
		// The chapter's music; kept over the load so its fade can be read after it.
		c.music = (PlaylistController)(typeof(T).GetField("playlist")?.GetValue(c.m)) ?? s.Make<PlaylistController>();
		UnityEngine.Object.DontDestroyOnLoad(c.music);
		if (drag) { s.Make<EasyTouch>(); s.Add<CamRotationYInertia>(c["camRot"]); }
		return c;
	}

	/// <summary>Turns the camera, then reports the chapter's steps one by one, checking the first
	/// reveal, the objects that step mid shows, and the win through to the next scene.</summary>
	static void Play<T>(int steps, int mid, string midShown, bool flare = true, bool shake = false, string evt = null, bool drag = false) where T : MonoBehaviour
	{
		Scene s = new Scene();
		Chapter c = Build<T>(s, drag);
		s.Load();
		c["camRot"].transform.Rotate(0, 1.5f, 0);	// within 2 degrees: not yet a move
		Host.Run(0.5f);
		Assert.DoesNotContain(c.hidden, g => g.activeSelf && !g.name.StartsWith("tut"));

		if (drag)
		{
			// A drag on a piece turns no camera and starts nothing; a drag on no object does.
			EasyTouch.Raise(EasyTouch.GestureEvent.Drag, new Gesture { pickedObject = c["whiteOut"], deltaPosition = new Vector2(20, 0) });
			Host.Run(0.4f);
			Assert.Equal(1.5f, c["camRot"].transform.localEulerAngles.y, 3);
			Assert.DoesNotContain(c.hidden, g => g.activeSelf && !g.name.StartsWith("tut"));
			Assert.True(EasyTouch.Raise(EasyTouch.GestureEvent.Drag, new Gesture { deltaPosition = new Vector2(20, 0) }));
		}
		else c["camRotX"].transform.Rotate(5, 0, 0);
		Host.Run(0.4f);
		Assert.True(c[new[] { "topDot1", "lock1", "dot1" }.First(n => typeof(T).GetField(n) != null)].activeSelf);

		MethodInfo step = typeof(T).GetMethod("LevelProgressAddOne") ?? typeof(T).GetMethod("FaceLitAddOne");
		GameObject[] shown = midShown.Split(' ').Select(n => c[n]).ToArray();
		GameObject whiteOut = c["whiteOut"];
		float start = 0;
		for (int i = 1; i <= steps; i++)
		{
			if (i == mid) Assert.All(shown, g => Assert.False(g.activeSelf));
			if (i == steps) { Assert.False(whiteOut.activeSelf); Assert.Equal(Vector3.zero, c["flare"].transform.localScale); start = Time.time; }
			step.Invoke(c.m, null);
			Host.Run(0.4f);
			if (i == mid) Assert.All(shown, g => Assert.True(g.activeSelf));
		}

		Assert.True(whiteOut.activeSelf);
		// The win starts the flare after winTime; it has grown for its scaleTime by now.
		Assert.Equal(flare ? new Vector3(2, 2, 2) : Vector3.zero, c["flare"].transform.localScale);
		Host.Run(0.5f);
		Assert.Equal(shake, c["camShake"].transform.localPosition != Vector3.zero);
		string level = "next_" + typeof(T).Name;
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == level, 5f));
		Assert.True(Time.time - start >= 1.19f);	// winTime + shakeTime + loadNextLevelTime
		Assert.True(c.music.PlaylistVolume < 1);
		if (evt == null) Assert.Empty(Analytics.SentEvents);
		else
		{
			// The win step's event, keyed by the count it left.
			KeyValuePair<string, IDictionary<string, object>> last = Analytics.SentEvents.Last();
			Assert.Equal(evt, last.Key);
			Assert.Equal("Progress " + typeof(T).GetFields().First(f => f.FieldType == typeof(int)).GetValue(c.m), last.Value.Keys.Single());
		}
		Assert.Empty(Host.Exceptions);
	}

	[Fact] public void Ch1FireLightsSixFacesThenWins() { Play<ManagerCh1Fire>(6, 3, "botDot1 botDot3 face6", flare: false, shake: true, drag: true); }
	[Fact] public void Ch1FireV02PlaysNineStepsWithHints() { Play<ManagerCh1Fire_v02>(9, 4, "botDot1 face4 glow4", shake: true, evt: "Ch1_Progress"); }
	[Fact] public void Ch2FirePlaysSevenSteps() { Play<ManagerCh2Fire>(7, 3, "botDot1 botDot2 botDot3", shake: true, drag: true); }
	[Fact] public void Ch3EarthPlaysSixSteps() { Play<ManagerCh3Earth>(6, 2, "topDot3 botDot1 botDot3", flare: false, shake: true); }
	[Fact] public void Ch3EarthV02PlaysElevenSteps() { Play<ManagerCh3Earth_v02>(11, 6, "lockDotGrp2 lockDotGrp4", shake: true); }
	[Fact] public void Ch4EarthPlaysSevenSteps() { Play<ManagerCh4Earth>(7, 1, "topDot2 topDot3 botDot1 botDot3", shake: true); }
	[Fact] public void Ch5AirPlaysEightSteps() { Play<ManagerCh5Air>(8, 4, "botDot1 botFace1", flare: false, shake: true); }
	[Fact] public void Ch5AirV02PlaysSixteenSteps() { Play<ManagerCh5Air_v02>(16, 5, "botDot1 botFace1", shake: true); }
	[Fact] public void Ch6AirPlaysFiveSteps() { Play<ManagerCh6Air>(5, 4, "archimedean", shake: true); }
	[Fact] public void Ch7WaterPlaysNineSteps() { Play<ManagerCh7Water>(9, 4, "topDot5 topDot6 face6b", shake: true, evt: "Ch4_Progress"); }
	[Fact] public void Ch10EarthPlaysThirtySixSteps() { Play<ManagerCh10Earth>(36, 6, "topDot3 topDot4", shake: true, evt: "Ch7_Progress"); }
	[Fact] public void Ch11AirPlaysEighteenSteps() { Play<ManagerCh11Air>(18, 7, "dot7", evt: "Ch7_Progress", drag: true); }
	[Fact] public void Ch12WaterPlaysTwentyNineSteps() { Play<ManagerCh12Water>(29, 18, "dot1 dot2", evt: "Ch7_Progress"); }
	[Fact] public void Ch13EtherPlaysTwentyFourSteps() { Play<ManagerCh13Ether>(24, 17, "dot18 dotBot2", evt: "Ch10_Progress"); }
	[Fact] public void Ch14FirePlaysTwentySteps() { Play<ManagerCh14Fire>(20, 8, "dot6", evt: "Ch10_Progress"); }
	[Fact] public void Ch15EarthPlaysFiveSteps() { Play<ManagerCh15Earth>(5, 3, "dot3", evt: "Ch10_Progress"); }
	[Fact] public void Ch16GlobePlaysFiveSteps() { Play<ManagerCh16Globe>(5, 5, "arch particles", flare: false, evt: "Ch10_Progress"); }
}
