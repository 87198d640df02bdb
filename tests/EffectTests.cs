/*
 * Exercises colour fades, pulses, gradient shifters, show and hide timers, component and collider
 * switches, animation controls and random placement. Each test builds objects in a Scene and fills
 * their fields through the setter passed to Make or Add before Load. It then steps Host time by
 * whole seconds or single frames and reads the results back. Colours are compared with Near. The
 * shared red, blue and purple constants are the two ends and the midpoint of the RedToBlue
 * gradient, so every fade in these tests is checked at a start, middle or end value.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Colour effects and small scene utilities, on the engine stand-in's frames (1/64 s).</summary>
public class EffectTests
{
	/// <summary>
	/// purple is the exact midpoint of red and blue, so it is what a red-to-blue fade or the
	/// RedToBlue gradient shows halfway through.
	/// </summary>
	static readonly Color red = new Color(1, 0, 0), blue = new Color(0, 0, 1), purple = new Color(0.5f, 0, 0.5f);

	/// <summary>
	/// Greys give the white-to-black fades one number to check: Grey(0.75) is a quarter of the way
	/// from white to black.
	/// </summary>
	static Color Grey(float v) { return new Color(v, v, v); }

	/// <summary>Within a frame's step of the colour (or nearer).</summary>
	static void Near(Color e, Color a)
	{
		// Largest difference over all four channels, alpha included. A linear one-second fade
		// moves about 1/64 ≈ 0.0156 per frame, so the 0.02 bound tolerates one frame of timing
		// slack but not two.
		float d = Math.Max(Math.Max(Math.Abs(e.r - a.r), Math.Abs(e.g - a.g)), Math.Max(Math.Abs(e.b - a.b), Math.Abs(e.a - a.a)));
		Assert.True(d < 0.02f, "expected " + e + ", got " + a);
	}

	/// <summary>
	/// Builds an object named after T, adds the renderer type R, then adds T with the given setter,
	/// so Tint and Line later find the renderer on the same object as the effect.
	/// </summary>
	static T WithRenderer<T, R>(Scene s, Action<T> set) where T : Component where R : Renderer
	{
		GameObject go = s.Obj(typeof(T).Name);
		s.Add<R>(go);
		return s.Add(go, set);
	}

	/// <summary>
	/// The default property is the tint; the hue-shifter test passes the emission property instead.
	/// </summary>
	static Color Tint(Component c, string property = "_TintColor") { return c.GetComponent<Renderer>().material.GetColor(property); }

	static void Line(Component c, Color e)
	{
		// Both ends must match e, so an effect that coloured only one end of the line would fail.
		LineRenderer line = c.GetComponent<LineRenderer>();
		Near(e, line.startColor);
		Near(e, line.endColor);
	}

	static Gradient RedToBlue()
	{
		Gradient g = new Gradient();
		// Alpha is 1 at both keys, so only the colour channels vary and the midpoint evaluates to
		// purple.
		g.SetKeys(new[] { new GradientColorKey(red, 0), new GradientColorKey(blue, 1) }, new[] { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) });
		return g;
	}

	// ---- face tints ----

	[Fact]
	public void FaceColorFadesTintAfterTheDelayEasedOrLinearThenStop()
	{
		Scene s = new Scene();
		FaceObjColorFade eased = WithRenderer<FaceObjColorFade, Renderer>(s, f => f.delay = 0.5f);
		FaceObjColorFade2 linear = WithRenderer<FaceObjColorFade2, Renderer>(s, f => f.delay = 0.5f);
		s.Load();
		eased.SendMessage("FadeColorTrue");
		linear.SendMessage("FadeColorTrue2");

		// Both fades wait 0.5 s and then run one second from white to black; at 0.25 s nothing has
		// been written yet, so the tint still reads Color.clear.
		Host.Run(0.25f);
		Assert.Equal(Color.clear, Tint(eased));
		// At 0.75 s the fades are 0.25 s in: the eased one has moved 0.25² × (3 − 2 × 0.25) =
		// 0.15625 of the way, the linear one 0.25, giving Grey(0.75).
		Host.Run(0.5f);
		Near(Grey(1 - 0.15625f), Tint(eased));	// SmoothStep(0.25)
		Near(Grey(0.75f), Tint(linear));
		// By 1.75 s both have reached black, yet the fade flags are still set after the colour has
		// arrived.
		Host.Run(1f);
		Near(Color.black, Tint(eased));
		Near(Color.black, Tint(linear));
		Assert.True(eased.fade && linear.fade);
		eased.SendMessage("FadeColorTrue");	// again while the first fades run
		linear.SendMessage("FadeColorTrue2");
		// The second message keeps both flags set a second later, and 1.5 s after that both have
		// cleared.
		Host.Run(1f);
		Assert.True(eased.fade && linear.fade);
		Host.Run(1.5f);
		Assert.False(eased.fade || linear.fade);
	}

	[Fact]
	public void FaceColorOnEnableFadesAtItsSpeedAndCancelStopsAPendingFade()
	{
		Scene s = new Scene();
		// The fade starts by itself on load; at 0.75 s it is 0.25 s past the delay, and at speed 2
		// that is halfway, Grey(0.5), with black reached at 1 s.
		FaceObjColorOnEnable face = WithRenderer<FaceObjColorOnEnable, Renderer>(s, f => { f.delay = 0.5f; f.deltaLerpSpeed = 2; });
		s.Load();
		Host.Run(0.75f);
		Near(Grey(0.5f), Tint(face));
		Host.Run(0.25f);
		Near(Color.black, Tint(face));
		Host.Run(1f);
		Assert.False(face.fade);

		// Re-enabling queues another fade behind its delay; cancelling it before the delay ends
		// leaves the tint at black and the flag clear.
		face.gameObject.SetActive(false);
		face.gameObject.SetActive(true);
		face.CancelFade();
		Host.Run(1f);
		Assert.False(face.fade);
		Near(Color.black, Tint(face));
	}

	[Fact]
	public void ArchFacesFadeInThenOutAsTheChapterManagerStartsThem()
	{
		Scene s = new Scene();
		// The arch fades black to white at speed 2 from 0.5 s, so Grey(0.5) at 0.75 s and white
		// with its flag cleared by 1.5 s; the off component on the same object fades it back to
		// black over one second from 2 s and has cleared its flag by 4 s.
		FaceObjFadeArch arch = WithRenderer<FaceObjFadeArch, Renderer>(s, f => { f.delay = 0.5f; f.offTime = 1; f.lerpSpeed = 2; f.startColor = Color.black; });
		FaceObjFadeArchOff off = s.Add<FaceObjFadeArchOff>(arch.gameObject, f => { f.delay = 2; f.offTime = 1.5f; f.endColor = Color.black; });
		s.Load();
		arch.GetComponent<FaceObjFadeArch>().FadeArch();
		arch.GetComponent<FaceObjFadeArchOff>().FadeArchOff();

		Host.Run(0.75f);
		Near(Grey(0.5f), Tint(arch));
		Host.Run(0.75f);
		Near(Color.white, Tint(arch));
		Assert.False(arch.fade);
		Host.Run(1f);
		Near(Grey(0.5f), Tint(arch));
		Host.Run(1.5f);
		Near(Color.black, Tint(arch));
		Assert.False(off.fade);
	}

	[Fact]
	public void ColorPulsePingPongsAlongTheGradientUntilPulseOff()
	{
		Scene s = new Scene();
		// Two identical pulses; early is switched off after one frame, while still in its delay,
		// and never writes a tint.
		FaceObjColorPulse pulse = WithRenderer<FaceObjColorPulse, Renderer>(s, p => { p.grad = RedToBlue(); p.delay = 0.5f; });
		FaceObjColorPulse early = WithRenderer<FaceObjColorPulse, Renderer>(s, p => { p.grad = RedToBlue(); p.delay = 0.5f; });
		s.Load();
		Host.Frame();
		early.ColorPulseOff();	// still in its delay

		// After the delay the gradient reads red at 0.5 s, purple at 1 s and blue at 1.5 s, then
		// turns back to purple at 2 s, so each direction takes one second.
		Host.Run(0.5f);
		Near(red, Tint(pulse));
		Host.Run(0.5f);
		Near(purple, Tint(pulse));
		Host.Run(0.5f);
		Near(blue, Tint(pulse));
		Host.Run(0.5f);
		Near(purple, Tint(pulse));
		// ColorPulseOff freezes the tint where it is instead of resetting it.
		pulse.ColorPulseOff();
		Host.Run(0.5f);
		Near(purple, Tint(pulse));
		Assert.Equal(Color.clear, Tint(early));
	}

	// ---- lines ----

	[Fact]
	public void LineChangeColorFadesAfterTheDelayAndHoldsWhenItsTimeIsUp()
	{
		Scene s = new Scene();
		// Both ends fade red to blue at speed 2 after the 0.5 s delay, giving purple at 0.75 s and
		// blue by 1.75 s, by which time the fade flag has cleared.
		LineChangeColor line = WithRenderer<LineChangeColor, LineRenderer>(s, l => { l.delay = 0.5f; l.startColor = red; l.endColor = blue; l.lerpSpeed = 2; l.fadeTrueOffTime = 0.75f; });
		s.Load();
		line.ChangeColor();
		Host.Run(0.75f);
		Line(line, purple);
		Host.Run(1f);
		Line(line, blue);
		Assert.False(line.fade);
	}

	[Fact]
	public void LineColorFadeOffFadesOverASecondAfterTheDelay()
	{
		Scene s = new Scene();
		LineColorFadeOff line = WithRenderer<LineColorFadeOff, LineRenderer>(s, l => { l.delay = 0.5f; l.startColor = red; l.endColor = blue; });
		s.Load();
		line.FadeTrue();
		// Until the delay ends both ends stay white; the fade then takes one second from red to
		// blue, so purple at 1 s and blue at 2 s.
		Host.Run(0.25f);
		Line(line, Color.white);
		Host.Run(0.75f);
		Line(line, purple);
		Host.Run(1f);
		Line(line, blue);
	}

	[Fact]
	public void LineColorGradientPlaysTheGradientAndReEnablingCancelsIt()
	{
		Scene s = new Scene();
		// The gradient plays over one second after the delay, purple at 1 s; disabling and
		// re-enabling stops it, clearing the flag and holding the colour at purple.
		LineColorGradient line = WithRenderer<LineColorGradient, LineRenderer>(s, l => { l.delay = 0.5f; l.grad = RedToBlue(); });
		s.Load();
		line.FadeTrue();
		Host.Run(1f);
		Line(line, purple);

		line.gameObject.SetActive(false);
		line.gameObject.SetActive(true);
		Host.Run(0.5f);
		Assert.False(line.fade);
		Line(line, purple);
	}

	[Fact]
	public void LineColorOnEnableFadesOnEachEnableUntilCancelled()
	{
		Scene s = new Scene();
		// With no setter the defaults apply: a white-to-black fade that is half done about half a
		// second after load.
		LineColorOnEnable line = WithRenderer<LineColorOnEnable, LineRenderer>(s, null);
		s.Load();
		Host.Frame();
		Host.Run(0.5f);
		Line(line, Grey(0.5f));
		// CancelFade holds the line at its current grey.
		line.CancelFade();
		Host.Run(1f);
		Line(line, Grey(0.5f));

		// Re-enabling restarts from white on the next frame and reaches black a second later.
		line.gameObject.SetActive(false);
		line.gameObject.SetActive(true);
		Host.Frame();
		Line(line, Color.white);
		Host.Run(1f);
		Line(line, Color.black);
	}

	// ---- materials ----

	[Fact]
	public void AlbedoLerpsAfterTheDelayStopsOnCancelAndRestartsOnLerpColorOn()
	{
		Scene s = new Scene();
		// Load writes startColor to the material at once. LerpColorOn waits 0.5 s and then lerps
		// red to blue over one second, so the colour is purple at 1 s; CancelFade holds it there.
		AlbedoLerpColor albedo = s.Make<AlbedoLerpColor>(a => { a.material = new Material(); a.startColor = red; a.endColor = blue; a.delay = 0.5f; });
		s.Load();
		Assert.Equal(red, albedo.material.color);
		albedo.LerpColorOn();
		Host.Run(1f);
		Near(purple, albedo.material.color);
		albedo.CancelFade();
		Host.Run(1f);
		Near(purple, albedo.material.color);

		// A second LerpColorOn holds purple through its delay, reads purple again 1 s after the
		// call and reaches blue by 2 s.
		albedo.LerpColorOn();
		Host.Run(0.5f);
		Near(purple, albedo.material.color);
		Host.Run(0.5f);
		Near(purple, albedo.material.color);
		Host.Run(1f);
		Near(blue, albedo.material.color);
	}

	[Fact]
	public void AlbedoOnEnableRestartsItsLerpOnEachEnable()
	{
		Scene s = new Scene();
		// The lerp starts from Load and reaches blue by 2 s. After a re-enable the colour stays
		// blue through the 0.5 s delay and is purple half a second later, halfway along red to
		// blue again.
		AlbedoLerpColorOnEnable albedo = s.Make<AlbedoLerpColorOnEnable>(a => { a.material = new Material(); a.startColor = red; a.endColor = blue; a.delay = 0.5f; });
		s.Load();
		Host.Run(2f);
		Near(blue, albedo.material.color);

		albedo.gameObject.SetActive(false);
		albedo.gameObject.SetActive(true);
		Host.Run(0.5f);
		Near(blue, albedo.material.color);
		Host.Run(0.5f);
		Near(purple, albedo.material.color);
	}

	[Fact]
	public void EmissionIsSetAndPulsesBetweenThreeAndOneTimesTheAmplitude()
	{
		Scene s = new Scene();
		// EmissionSetColor writes emissionColor when the scene loads and again on each SetColor
		// call.
		EmissionSetColor set = s.Make<EmissionSetColor>(e => { e.material = new Material(); e.emissionColor = red; });
		// The pulse scales the colour by three times the amplitude (1.5) after the first frame and
		// by one times it (0.5) a second later, half a period at frequency π.
		EmissionPulse pulse = s.Make<EmissionPulse>(e => { e.material = new Material(); e.emissionColor = Grey(0.2f); e.frequency = Mathf.PI; e.amplitude = 0.5f; });
		s.Load();
		Assert.Equal(red, set.material.GetColor("_EmissionColor"));
		set.emissionColor = blue;
		set.SetColor();
		Assert.Equal(blue, set.material.GetColor("_EmissionColor"));

		Host.Frame();
		Near(Grey(0.2f) * 1.5f, pulse.material.GetColor("_EmissionColor"));
		Host.Run(1f);
		Near(Grey(0.2f) * 0.5f, pulse.material.GetColor("_EmissionColor"));
	}

	[Fact]
	public void HueShiftersLoopTheGradientScaledByTheirPulse()
	{
		Scene s = new Scene();
		// dynamic lets one setter fill the same-named fields on three unrelated types.
		Action<dynamic> set = h => { h.grad = RedToBlue(); h.speed = 0.5f; h.frequency = Mathf.PI; };
		Component[] shifters = {
			WithRenderer<ColorHueShifter, Renderer>(s, h => set(h)),
			WithRenderer<ColorHueShifterPulse, Renderer>(s, h => set(h)),
			WithRenderer<ColorHueShifterTint, Renderer>(s, h => set(h)) };
		// The colour property each shifter writes, in the same order as shifters.
		string[] property = { "_EmissionColor", "_EmissionColor", "_TintColor" };
		s.Load();
		// At speed 0.5 the gradient spans 2 s, so it reads purple at 1 s; the pulse factor is 3 at
		// the start and again at 2 s and 1 at 1 s. That gives red times 3 at both ends and
		// unscaled purple in the middle.
		for (int step = 0; step < 3; step++)
		{
			// Step 0 runs a single frame, so the colours are read near time zero; steps 1 and 2
			// read at about 1 s and 2 s.
			Host.Run(step == 0 ? Host.DefaultDeltaTime : 1f);
			Color expected = step == 1 ? purple : red * 3;	// the gradient wraps after 2 s
			for (int i = 0; i < 3; i++) Near(expected, Tint(shifters[i], property[i]));
		}
	}

	// ---- showing and hiding ----

	[Fact]
	public void EnableObjShowsItsObjectsAtOnceOrAfterTheDelay()
	{
		Scene s = new Scene();
		GameObject a = s.Obj("a", null, false), b = s.Obj("b", null, false), c = s.Obj("c", null, false);
		// The null entry is skipped without error; a and b show at once, and c shows only when its
		// 0.5 s delay has passed.
		EnableObj now = s.Make<EnableObj>(e => e.obj = new[] { a, null, b });
		EnableObjDelay later = s.Make<EnableObjDelay>(e => { e.obj = new[] { c }; e.delayTime = 0.5f; });
		s.Load();
		now.Enable();
		later.Enable();
		Assert.True(a.activeSelf && b.activeSelf);
		Host.Run(0.25f);
		Assert.False(c.activeSelf);
		Host.Run(0.25f);
		Assert.True(c.activeSelf);
	}

	[Fact]
	public void DisableObjAndDisableOnEnableHideTheirObjectAfterTheWait()
	{
		Scene s = new Scene();
		// DisableObj starts its wait when sent DisableObject, and DisableOnEnable starts its wait
		// on Load. Both hide their own object after 0.5 s, and DisableOnEnable does so again after
		// each re-enable.
		DisableObj disable = s.Make<DisableObj>(d => d.waitTime = 0.5f);
		DisableOnEnable onEnable = s.Make<DisableOnEnable>(d => d.waitTime = 0.5f);
		s.Load();
		disable.SendMessage("DisableObject");
		Host.Run(0.25f);
		Assert.True(disable.gameObject.activeSelf && onEnable.gameObject.activeSelf);
		Host.Run(0.25f);
		Assert.False(disable.gameObject.activeSelf || onEnable.gameObject.activeSelf);

		onEnable.gameObject.SetActive(true);
		Host.Run(0.5f);
		Assert.False(onEnable.gameObject.activeSelf);
	}

	[Fact]
	public void DisableMultipleObjHidesEveryObjectUnlessCancelled()
	{
		Scene s = new Scene();
		GameObject a = s.Obj("a"), b = s.Obj("b");
		// The null entry is skipped. CancelDisable straight after DisableObject stops the hide for
		// good, and a fresh DisableObject hides both objects after 0.5 s.
		DisableMultipleObj disable = s.Make<DisableMultipleObj>(d => { d.obj = new[] { a, null, b }; d.waitTime = 0.5f; });
		s.Load();
		disable.DisableObject();
		disable.CancelDisable();
		Host.Run(1f);
		Assert.True(a.activeSelf && b.activeSelf);

		disable.DisableObject();
		Host.Run(0.5f);
		Assert.False(a.activeSelf || b.activeSelf);
	}

	// ---- components and colliders ----

	[Fact]
	public void ComponentSwitchersTurnScriptsOnAndOff()
	{
		Scene s = new Scene();
		// Four EnableObj components serve only as scripts to switch, each switcher working on its
		// own.
		EnableObj[] scripts = Enumerable.Range(0, 4).Select(i => s.Make<EnableObj>()).ToArray();
		ComponentOff off = s.Make<ComponentOff>(c => c.comp = new Component[] { scripts[0] });
		// ComponentOff disables scripts[0] at once and ComponentOn re-enables it after 0.5 s;
		// ComponentOffOnEnable disables scripts[1] 0.5 s after Load.
		ComponentOn on = s.Make<ComponentOn>(c => { c.comp = new Component[] { scripts[0] }; c.delay = 0.5f; });
		s.Make<ComponentOffOnEnable>(c => { c.comp = new Component[] { scripts[1] }; c.delay = 0.5f; });
		// CompSwitch flips each listed component, so the enabled pair turns off on the first call
		// and back on at the second.
		ComponentOnOffSwitch flip = s.Make<ComponentOnOffSwitch>(c => c.comp = new Component[] { scripts[2], scripts[3] });
		s.Load();
		off.CompOff();
		on.CompOn();
		flip.CompSwitch();
		Assert.False(scripts[0].enabled || scripts[2].enabled || scripts[3].enabled);
		Assert.True(scripts[1].enabled);
		Host.Run(0.5f);
		Assert.True(scripts[0].enabled);
		Assert.False(scripts[1].enabled);
		flip.CompSwitch();
		Assert.True(scripts[2].enabled && scripts[3].enabled);
	}

	[Fact]
	public void ColliderSwitchersTurnTheirCollidersOffAndOn()
	{
		Scene s = new Scene();
		ColliderOnOff box = WithCollider<ColliderOnOff, BoxCollider>(s);
		ColSphereOff sphere = WithCollider<ColSphereOff, SphereCollider>(s);
		ColMeshOnOff mesh = WithCollider<ColMeshOnOff, MeshCollider>(s);
		// The capsules sit on other objects and are handed over as an array, while the other three
		// switchers act on the collider on their own object.
		CapsuleCollider[] caps = { s.Add<CapsuleCollider>(s.Obj()), s.Add<CapsuleCollider>(s.Obj()) };
		CapsuleColliderOnOff capsules = s.Make<CapsuleColliderOnOff>(c => c.cap = caps);
		Collider[] all = { box.GetComponent<Collider>(), sphere.GetComponent<Collider>(), mesh.GetComponent<Collider>(), caps[0], caps[1] };
		s.Load();
		box.ColOff(); sphere.ColOff(); mesh.ColOff(); capsules.ColOff();
		Assert.All(all, c => Assert.False(c.enabled));
		box.ColOn(); sphere.ColOn(); mesh.ColOn(); capsules.ColOn();
		Assert.All(all, c => Assert.True(c.enabled));
	}

	/// <summary>
	/// Like WithRenderer, but it adds a collider and takes no setter.
	/// </summary>
	static T WithCollider<T, C>(Scene s) where T : Component where C : Collider
	{
		GameObject go = s.Obj(typeof(T).Name);
		s.Add<C>(go);
		return s.Add<T>(go);
	}

	// ---- animation and placement ----

	[Fact]
	public void AnimationControlsSetTheTriggerTheSpeedAndTurnAnimationOff()
	{
		Scene s = new Scene();
		Animator animator = s.Make<Animator>();
		Animation animation = s.Make<Animation>();
		AnimSetTrigger trigger = s.Make<AnimSetTrigger>(a => { a.anim = animator; a.animName = "open"; });
		AnimSpeedChange speed = s.Make<AnimSpeedChange>(a => { a.anim = animator; a.speed = 0.25f; });
		AnimationOff off = s.Make<AnimationOff>(a => a.anim = animation);
		s.Load();
		trigger.SetTrigger();
		speed.AnimSpeed();
		off.AnimOff();
		// The Animator records each trigger it is given, so exactly one "open" proves SetTrigger
		// fired once with animName.
		Assert.Equal(new[] { "open" }, animator.TriggersSet);
		Assert.Equal(0.25f, animator.speed);
		Assert.False(animation.enabled);
	}

	[Fact]
	public void RandPosXPutsEachObjectAtARandomLocalXBetweenMinAndMax()
	{
		Scene s = new Scene();
		Transform parent = s.Obj("parent").transform;
		parent.localPosition = new Vector3(10, 10, 10);
		// Each object starts at local (5, 5, 5) under a parent at (10, 10, 10). After Load, x lies
		// in [-1, 1] and y and z are 0, so the whole local position is replaced, not just x.
		RandPosX[] placed = Enumerable.Range(0, 20).Select(i => s.Add<RandPosX>(s.Obj("r", parent), r => { r.min = -1; r.max = 1; r.transform.localPosition = Vector3.one * 5; })).ToArray();
		s.Load();
		Assert.All(placed, r => Assert.True(r.transform.localPosition.x >= -1 && r.transform.localPosition.x <= 1 && r.transform.localPosition.y == 0 && r.transform.localPosition.z == 0));
		// Twenty draws all landing on the same x would show no randomness, so at least two
		// distinct values are required.
		Assert.True(placed.Select(r => r.transform.localPosition.x).Distinct().Count() > 1);
	}
}
