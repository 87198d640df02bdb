/*
 * Exercises the puzzle trackers. Each keeps a bool array, win, whose flags are written by setter,
 * threshold, limiter and raycast components, and each sends messages to listed components when the
 * array reaches its goal. Every test configures its scene before Load and calls Tick, two frames,
 * before checking anything a tracker does in its update. Lamps whose targets start inactive are
 * the receivers. A lamp turning active proves a message arrived, and hiding it and ticking again
 * proves the message is not sent twice. Host.Exceptions collects errors thrown during frames.
 */
using System;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests
{
	static void Tick() { Host.Frame(); Host.Frame(); }

	/// <summary>
	/// A receiver whose target starts inactive; obj[0] turning active means an Enable message
	/// reached it.
	/// </summary>
	static EnableObj Lamp(Scene s, string name) { return s.Make<EnableObj>(e => e.obj = new[] { s.Obj(name, null, false) }); }

	/// <summary>
	/// Returns the indices of the true entries; a board with only 1 and 7 lit gives {1, 7}.
	/// </summary>
	static int[] Lit(bool[] a) { return Enumerable.Range(0, a.Length).Where(i => a[i]).ToArray(); }

	[Fact]
	public void BoolWinSendsOnceWhenAllFlagsAreSetAndReset_RearmsIt()
	{
		Scene s = new Scene();
		BoolWin win = s.Make<BoolWin>(w => w.win = new bool[2]);
		// idle sits on an inactive object, and its target stays hidden after the win, so a message
		// sent to it has no visible effect.
		EnableObj lamp = Lamp(s, "winBox"), idle = s.Add<EnableObj>(s.Obj("idle", null, false), e => e.obj = new[] { s.Obj("x", null, false) });
		// componentName and methodName are parallel, three entries each; the null first entry is
		// passed over.
		win.componentName = new Component[] { null, idle, lamp };
		win.methodName = new[] { "Enable", "Enable", "Enable" };
		ColliderOnOff half = s.Make<ColliderOnOff>();
		BoxCollider col = s.Add<BoxCollider>(half.gameObject);
		// With count 1, ColOn runs once one flag is set and ColOff otherwise, so the collider
		// starts disabled.
		s.Add<BoolWinCountSend>(win.gameObject, c => { c.count = 1; c.componentTrue = new[] { half }; c.methodTrue = new[] { "ColOn" }; c.componentFalse = new[] { half }; c.methodFalse = new[] { "ColOff" }; });
		BoolWinSet set = s.Make<BoolWinSet>(c => c.boolwin = win);
		BoolWinTrueFalse second = s.Make<BoolWinTrueFalse>(c => { c.boolWin = win; c.index = 1; });
		s.Load();
		Tick();
		Assert.False(col.enabled);

		// BoolWinSet uses the default index 0 and BoolWinTrueFalse sets index 1. One flag enables
		// the collider but does not win.
		set.Set();
		Tick();
		Assert.True(col.enabled && !lamp.obj[0].activeSelf);
		second.SendTrue();
		Tick();
		Assert.True(lamp.obj[0].activeSelf && !idle.obj[0].activeSelf);
		// The lamp is hidden and stays hidden after a tick, so the win is sent once and not every
		// frame while the flags stay true.
		lamp.obj[0].SetActive(false);
		Tick();
		Assert.False(lamp.obj[0].activeSelf);

		// Reset clears both flags, disables the collider and re-arms the send, so the same two
		// steps win again.
		win.Reset();
		Tick();
		Assert.Equal(new[] { false, false }, win.win);
		Assert.False(col.enabled);
		set.Set();
		second.SendTrue();
		Tick();
		Assert.True(lamp.obj[0].activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BoolWinOrderShowsFacesInTurn_AWrongOneResetsTheChildren_TheLastWins()
	{
		Scene s = new Scene();
		BoolWinOrderResetChildren pieces = s.Make<BoolWinOrderResetChildren>();
		BoxCollider col = s.Add<BoxCollider>(s.Obj("piece", pieces.transform), c => c.enabled = false);
		EnableObj lamp = Lamp(s, "winBox");
		BoolWinOrder order = s.Make<BoolWinOrder>(o =>
		{
			o.win = new bool[3];
			o.face = Enumerable.Range(0, 3).Select(i => s.Obj("face" + i, null, false)).ToArray();
			o.componentName = new[] { lamp };
			o.methodName = new[] { "Enable" };
			o.resetComp = pieces;
			o.resetMethod = "RunResetAll";
		});
		BoolWinOrderSet[] sets = Enumerable.Range(0, 3).Select(i => s.Make<BoolWinOrderSet>(c => { c.boolwin = order; c.index = i; })).ToArray();
		// Each tap advances the order counter, then sets its own index; only indices taken in
		// counter order count as correct.
		Action<int> tap = i => { order.OrderAddOne(); sets[i].Set(); };
		s.Load();

		tap(0);
		Assert.True(order.win[0] && order.face[0].activeSelf);
		// Tapping 2 out of turn clears every flag and calls RunResetAll on pieces. That re-enables
		// the child's collider and leaves face 2 hidden.
		tap(2);
		Assert.Equal(new[] { false, false, false }, order.win);
		Assert.True(col.enabled && !order.face[2].activeSelf);

		tap(0); tap(1);
		Assert.False(lamp.obj[0].activeSelf);
		// The third correct tap wins: the lamp lights, the last face shows and winAll is set.
		tap(2);
		Assert.True(lamp.obj[0].activeSelf && order.face[2].activeSelf && order.winAll);

		// After the win, another tap and ResetBool leave all flags true and do not reset the
		// children.
		col.enabled = false;
		tap(0);
		order.ResetBool();
		Assert.Equal(new[] { true, true, true }, order.win);
		Assert.False(col.enabled);
	}

	[Fact]
	public void BoolOnOrOffSendsOnOnceWhenAllTrueAndOffOnceWhenOneDrops_CheckOffPauses()
	{
		Scene s = new Scene();
		Transform piece = s.Obj("piece").transform, target = s.Obj("target").transform;
		// Piece and target share position (2, 0, 0) and Z angle 270, so the threshold at index 2
		// holds from the start.
		piece.position = target.position = new Vector3(2, 0, 0);
		piece.localEulerAngles = target.localEulerAngles = new Vector3(0, 0, 270);
		EnableObj on = Lamp(s, "on"), off = Lamp(s, "off");
		BoolOnOrOff track = s.Make<BoolOnOrOff>(t =>
		{
			t.win = new bool[3];
			t.componentName = new[] { on }; t.methodName = new[] { "Enable" };
			t.offComponentName = new[] { off }; t.offMethodName = new[] { "Enable" };
		});
		BoolOnOrOffTrueFalse tf = s.Make<BoolOnOrOffTrueFalse>(c => c.boolWin = track);
		// The limiter at index 1 reads the piece's X of 2 against limit 1. After tf sets index 0,
		// all three flags are true and on is sent.
		s.Make<BoolOnOrOffLimiter>(c => { c.boolWin = track; c.index = 1; c.objTrans = piece; c.axisX = true; c.limit = 1; });
		s.Make<BoolOnOffPosThreshold>(c => { c.boolWin = track; c.index = 2; c.objTrans = piece; c.winTrans = target; c.posWin = c.rotWin = c.axisZ = true; c.posThreshold = 0.5f; c.rotThreshold = 10; });
		s.Load();
		Tick();
		Assert.False(on.obj[0].activeSelf || off.obj[0].activeSelf);

		tf.SendTrue();
		Tick();
		Assert.True(on.obj[0].activeSelf);
		on.obj[0].SetActive(false);
		Tick();
		Assert.False(on.obj[0].activeSelf);

		// CheckOff pauses the off message. Moving the piece drops index 2, but off is only sent
		// once CheckOn is called.
		track.CheckOff();
		piece.position = Vector3.zero;
		Tick();
		Assert.False(off.obj[0].activeSelf);
		track.CheckOn();
		Tick();
		Assert.True(off.obj[0].activeSelf);
		off.obj[0].SetActive(false);
		Tick();
		Assert.False(off.obj[0].activeSelf);

		// Back at the target every flag is true again and on is sent anew.
		piece.position = target.position;
		Tick();
		Assert.True(on.obj[0].activeSelf);
		piece.position = new Vector3(2, 1, 0);	// off on Y alone
		Tick();
		Assert.False(track.win[2]);
	}

	[Fact]
	public void BoolOnOrOffInverseSendsOnWhenAllFalseAndOffWhenOneTurnsTrue()
	{
		Scene s = new Scene();
		Transform piece = s.Obj("piece").transform, target = s.Obj("target").transform;
		target.position = new Vector3(0, 3, 0);
		EnableObj on = Lamp(s, "on"), off = Lamp(s, "off");
		BoolOnOrOffInverse track = s.Make<BoolOnOrOffInverse>(t =>
		{
			t.win = new bool[2];
			t.componentName = new[] { on }; t.methodName = new[] { "Enable" };
			t.offComponentName = new[] { off }; t.offMethodName = new[] { "Enable" };
		});
		// Index 0 compares position and rotation about Y; index 1 compares rotation about Z only.
		// With the piece at the origin turned 90 about Z and the target at (0, 3, 0), both are
		// false and on is sent at load.
		s.Make<BoolOnOffPosThresholdInv>(c => { c.boolWin = track; c.objTrans = piece; c.winTrans = target; c.posWin = c.rotWin = c.axisY = true; c.posThreshold = 0.5f; c.rotThreshold = 10; });
		s.Make<BoolOnOffPosThresholdInv>(c => { c.boolWin = track; c.index = 1; c.objTrans = piece; c.winTrans = target; c.rotWin = true; c.axisZ = true; c.rotThreshold = 10; });
		piece.localEulerAngles = new Vector3(0, 0, 90);
		s.Load();
		Tick();
		Assert.True(on.obj[0].activeSelf && !off.obj[0].activeSelf);

		// Matching the position turns index 0 true, which sends off.
		piece.position = target.position;
		Tick();
		Assert.True(off.obj[0].activeSelf);
		piece.position = Vector3.zero;
		// The piece is back at the origin, so index 0 is false, while both Z angles of 270 make
		// index 1 true.
		target.localEulerAngles = piece.localEulerAngles = new Vector3(0, 0, 270);
		Tick();
		Assert.Equal(new[] { false, true }, track.win);
	}

	[Fact]
	public void PosThresholdWritesItsFlagEachFrameAndReleaseOnCheck_WinStopsAndResetRestarts()
	{
		Scene s = new Scene();
		Transform piece = s.Obj("piece").transform, target = s.Obj("target").transform;
		target.position = piece.position = new Vector3(1, 2, 0);
		piece.localEulerAngles = new Vector3(0, 0, 355);
		BoolWin win = s.Make<BoolWin>(w => { w.win = new bool[3]; w.componentName = new Component[0]; });
		// each writes index 0 every frame. rel, at index 1, and turn, at index 2, write only when
		// CheckThreshold is called, and turn checks Z rotation alone.
		BoolWinPosThreshold each = s.Make<BoolWinPosThreshold>(c => { c.boolWin = win; c.objTrans = piece; c.winTrans = target; c.posWin = c.rotWin = c.axisZ = true; c.posThreshold = 0.5f; c.rotThreshold = 10; });
		BoolWinPosThresRelease rel = s.Make<BoolWinPosThresRelease>(c => { c.boolWin = win; c.index = 1; c.objTrans = piece; c.winTrans = target; c.posWin = c.rotWin = c.axisZ = true; c.posThreshold = 0.5f; c.rotThreshold = 10; });
		BoolWinPosThresRelease turn = s.Make<BoolWinPosThresRelease>(c => { c.boolWin = win; c.index = 2; c.objTrans = piece; c.winTrans = target; c.rotWin = c.axisZ = true; c.rotThreshold = 10; });
		s.Load();
		Tick();
		Assert.Equal(new[] { true, false, false }, win.win);
		rel.CheckThreshold();
		turn.CheckThreshold();
		Assert.Equal(new[] { true, true, true }, win.win);	// 355 is read as -5

		// Twisted out about Z: the release checkers keep their flags until released again.
		piece.localEulerAngles = new Vector3(0, 0, 30);
		Tick();
		Assert.Equal(new[] { false, true, true }, win.win);
		rel.CheckThreshold();
		turn.CheckThreshold();
		Assert.Equal(new[] { false, false, false }, win.win);

		// A target past 180 is shifted as the piece is; off on X alone, position checkers write false.
		target.localEulerAngles = piece.localEulerAngles = new Vector3(0, 0, 270);
		Tick();
		rel.CheckThreshold();
		turn.CheckThreshold();
		Assert.Equal(new[] { true, true, true }, win.win);
		// X off by 1, beyond 0.5, makes index 0 and rel false. turn ignores position and stays
		// true.
		piece.position = new Vector3(2, 2, 0);
		Tick();
		rel.CheckThreshold();
		Assert.Equal(new[] { false, false, true }, win.win);
		piece.position = target.position;
		target.localEulerAngles = Vector3.zero;
		// With the target at zero and the piece still at 270, this check leaves index 2 false.
		turn.CheckThreshold();

		// Win stops each and rel. The piece now matches the target, yet all flags stay false.
		each.Win();
		rel.Win();
		piece.localEulerAngles = Vector3.zero;
		Tick();
		rel.CheckThreshold();
		Assert.Equal(new[] { false, false, false }, win.win);
		// Reset lets rel write again, so its next check sets index 1.
		rel.Reset();
		rel.CheckThreshold();
		Assert.True(win.win[1]);
	}

	[Fact]
	public void RaycastWritesTrueOnTheTargetFalseOnAMissNothingOnAnotherHit_WinStopsIt()
	{
		Scene s = new Scene();
		Transform eye = s.Obj("eye").transform;
		GameObject target = s.Obj("target"), other = s.Obj("other", null, false);
		// The eye at the origin faces along its default forward toward the target 5 units away.
		// other sits between at 2 units but starts inactive.
		target.transform.position = new Vector3(0, 0, 5);
		other.transform.position = new Vector3(0, 0, 2);
		s.Add<BoxCollider>(target);
		s.Add<SphereCollider>(other);
		BoolOnOrOff track = s.Make<BoolOnOrOff>(t => { t.win = new bool[1]; t.componentName = t.offComponentName = new Component[0]; });
		BoolWinRaycast ray = s.Make<BoolWinRaycast>(r => { r.boolWin = track; r.objTrans = eye; r.winTrans = target; r.mask = ~0; });
		s.Load();
		Tick();
		Assert.True(track.win[0]);

		// A 90-degree turn about Y aims the ray away; the miss writes false.
		eye.localEulerAngles = new Vector3(0, 90, 0);
		Tick();
		Assert.False(track.win[0]);
		eye.localEulerAngles = Vector3.zero;
		// With other active the ray hits it first. The flag stays as the miss left it.
		other.SetActive(true);
		Tick();
		Assert.False(track.win[0]);

		other.SetActive(false);
		// After Win, even a clear line to the target leaves the flag false.
		ray.Win();
		Tick();
		Assert.False(track.win[0]);
	}

	[Fact]
	public void ButtonLightsOutStartsScrambledCountsMovesWinsAndScramblesAgain()
	{
		Scene s = new Scene();
		Func<Button> button = () => { GameObject go = s.Obj("button"); s.Add<Image>(go); return s.Add<Button>(go); };
		lightPuzzle_bak p = s.Make<lightPuzzle_bak>(c =>
		{
			c.lightOn = new bool[9];
			c.lightButton = Enumerable.Range(0, 9).Select(i => button()).ToArray();
			c.resetButton = button();
			c.winBox = s.Obj("winBox", null, false);
			c.moveText = s.Make<Text>();
			c.winText = s.Make<Text>();
		});
		s.Load();
		Host.Frame();
		// After the first frame the board is scrambled with lights 1 and 7 on. Lit buttons show
		// alpha 1 and unlit buttons alpha 0.
		Assert.Equal(new[] { 1, 7 }, Lit(p.lightOn));
		Assert.True(p.lightButton[1].image.color.a == 1 && p.lightButton[4].image.color.a == 0);

		// light04 toggles 4 and its neighbours 1, 3, 5 and 7, so {1, 7} becomes {3, 4, 5} and the
		// move text shows 1.
		p.light04();
		Assert.Equal(new[] { 3, 4, 5 }, Lit(p.lightOn));
		Assert.Equal("1", p.moveText.text);
		Assert.Equal(11, MasterAudio.SoundsPlayed.Count(n => n == "click"));
		// light01 toggles 0, 1, 2 and 4, giving {0, 1, 2, 3, 5}. light07 then toggles 4, 6, 7 and
		// 8, lighting all nine for a win in 3 moves.
		p.light01();
		p.light07();
		Assert.True(p.winBox.activeSelf);
		Assert.Equal("3", p.winText.text);
		Assert.Equal("win", MasterAudio.SoundsPlayed.Last());
		// After the win a press changes nothing; all nine stay lit.
		p.light00();
		Assert.Equal(9, Lit(p.lightOn).Length);

		// resetCall hides the win box. 0.05 s later the board is rescrambled to {0, 1, 2, 4, 6, 8}
		// and the count is 0.
		p.resetCall();
		Assert.False(p.winBox.activeSelf);
		Host.Run(0.05f);
		Assert.Equal(new[] { 0, 1, 2, 4, 6, 8 }, Lit(p.lightOn));
		Assert.Equal("0", p.moveText.text);
		// light00 toggles 0, 1 and 3, giving {2, 3, 4, 6, 8}.
		p.light00();
		Assert.Equal(new[] { 2, 3, 4, 6, 8 }, Lit(p.lightOn));
	}

	[Fact]
	public void ResetChildrenRestoresActiveChildrenCancelsFadesAndRestartsColourLerps()
	{
		Scene s = new Scene();
		BoolWinOrderResetChildren pieces = s.Make<BoolWinOrderResetChildren>();
		GameObject a = s.Obj("a", pieces.transform), idle = s.Obj("idle", pieces.transform, false);
		SpriteRenderer sprite = s.Add<SpriteRenderer>(a);
		BoxCollider col = s.Add<BoxCollider>(a, c => c.enabled = false), idleCol = s.Add<BoxCollider>(idle, c => c.enabled = false);
		SpriteFadeOnEnable fadeIn = s.Add<SpriteFadeOnEnable>(a);
		SpriteFadeOff fadeOff = s.Add<SpriteFadeOff>(a, f => f.delay = 0.5f);
		SpriteColorLerp lerp = s.Add<SpriteColorLerp>(a, l => { l.startColor = new Color(1, 0, 0); l.endColor = new Color(0, 0, 1); });
		s.Load();
		// The lerp, a fade-out with a 0.5 s delay and the fade-in are all running when RunResetAll
		// is called at 0.25 s.
		lerp.LerpColorOn();
		fadeOff.FadeTrue();
		Host.Run(0.25f);
		Assert.True(fadeIn.fade);

		pieces.RunResetAll();
		// Only the active child's collider is enabled, and the fade-in flag is cleared. After the
		// next frames the sprite is back at the lerp's start colour.
		Assert.True(col.enabled && !idleCol.enabled && !fadeIn.fade);
		Tick();
		Assert.Equal(lerp.startColor, sprite.color);
		// A second later neither fade is running and the lerp has reached its end colour.
		Host.Run(1f);
		Assert.False(fadeIn.fade || fadeOff.fade);
		Assert.Equal(lerp.endColor, sprite.color);
	}

	[Fact]
	public void ThresholdAndLimiterBranches_EdgesExcluded_FirstAxisOnly_NoAxisWritesFalseOrNothing()
	{
		Scene s = new Scene();
		Transform piece = s.Obj("piece").transform, target = s.Obj("target").transform;
		// The piece is exactly posThreshold 0.5 from the target, and its X equals the limiter's
		// limit. Both flags are forced true and then read false, so neither edge counts.
		piece.position = new Vector3(0.5f, 5, 0);
		target.position = new Vector3(0, 5, 0);
		BoolWin win = s.Make<BoolWin>(w => { w.win = new bool[1]; w.componentName = new Component[0]; });
		BoolWinPosThreshold t = s.Make<BoolWinPosThreshold>(c => { c.boolWin = win; c.objTrans = piece; c.winTrans = target; c.posWin = true; c.posThreshold = 0.5f; c.rotThreshold = 10; });
		BoolOnOrOff track = s.Make<BoolOnOrOff>(o => { o.win = new bool[1]; o.componentName = o.offComponentName = new Component[0]; });
		BoolOnOrOffLimiter limiter = s.Make<BoolOnOrOffLimiter>(c => { c.boolWin = track; c.objTrans = piece; c.limit = 0.5f; c.axisX = c.axisY = true; });
		s.Load();
		win.win[0] = track.win[0] = true;
		Tick();
		Assert.False(win.win[0] || track.win[0]);

		t.rotWin = t.axisX = t.axisY = true;
		// X and Y are both set, yet a 90-degree turn about Y still passes, so only the first set
		// axis, X, is compared.
		piece.localEulerAngles = new Vector3(0, 90, 0);
		piece.position = target.position;
		Tick();
		Assert.True(win.win[0]);

		// Rotation checked with no axis selected writes false.
		t.posWin = t.axisX = t.axisY = false;
		win.win[0] = true;
		Tick();
		Assert.False(win.win[0]);
		// With nothing left to check, the threshold and the limiter write nothing, so the forced
		// true values survive.
		t.rotWin = limiter.axisX = limiter.axisY = false;
		win.win[0] = track.win[0] = true;
		piece.position = Vector3.zero;
		Tick();
		Assert.True(win.win[0] && track.win[0]);
	}

	[Fact]
	public void MisconfiguredTrackersThrowAndAnUnsetOnOffTrackerIsSkipped()
	{
		Scene s = new Scene();
		BoolWin win = s.Make<BoolWin>(w => { w.win = new[] { true, true }; w.componentName = new Component[0]; });
		s.Add<BoolWinCountSend>(win.gameObject, c => { c.count = 3; c.componentTrue = c.componentFalse = new Component[0]; });
		BoolWinTrueFalse outside = s.Make<BoolWinTrueFalse>(c => { c.boolWin = win; c.index = 2; });
		// loose has no tracker set, and its SendTrue passes without error.
		BoolOnOrOffTrueFalse loose = s.Make<BoolOnOrOffTrueFalse>();
		s.Load();
		loose.SendTrue();
		// Index 2 is past the two flags, so this SendTrue throws at once. The count of 3 over a
		// two-flag array is the other mismatch, and the next frame records exactly one such
		// exception.
		Assert.Throws<IndexOutOfRangeException>(() => outside.SendTrue());
		Host.Frame();
		Assert.IsType<IndexOutOfRangeException>(Assert.Single(Host.Exceptions));
	}
}
