/*
 * Exercises drag, twist, scrub and inertia behaviours end to end. Each test builds a Scene, adds
 * components through Make or Add with a lambda that sets their fields, and calls s.Load(). It then
 * drives them with gestures raised through EasyTouch.Raise, frames from Host.Frame or Host.Run, or
 * direct calls such as MoveAnim, SetConstraint and StorePos. The assertions read back transforms,
 * animation times, collider centres, animator triggers and material colours. Fields are set before
 * Load, while most positions the behaviours read are set after it.
 */
using System;
using UnityEngine;
using Xunit;
using E = EasyTouch.GestureEvent;

public class DragTests
{
	/// <summary>
	/// Raises one gesture that carries only the picked object, finger, screen position and twist
	/// angle, and fails the test at that step unless Raise returns true.
	/// </summary>
	static void T(E e, GameObject picked, float x = 0, float y = 0, int finger = 0, float twist = 0)
	{
		Assert.True(EasyTouch.Raise(e, new Gesture { pickedObject = picked, fingerIndex = finger, position = new Vector2(x, y), twistAngle = twist }));
	}

	/// <summary>
	/// Adds the EasyTouch first, then a DragTwistZ whose twist switches are set through the Make
	/// lambda.
	/// </summary>
	static DragTwistZ Twister(Scene s, bool twistable = true, bool invert = false)
	{
		s.Make<EasyTouch>();
		return s.Make<DragTwistZ>(c => { c.twistable = twistable; c.invertTwist = invert; });
	}

	/// <summary>
	/// Every Animation made here carries one clip named "clip", and N reads that clip's normalized
	/// time.
	/// </summary>
	static Animation Anim(Scene s)
	{
		Animation a = s.Make<Animation>();
		a.AddClip(new AnimationClip(), "clip");
		return a;
	}

	static float N(Animation a) { return a["clip"].normalizedTime; }

	[Fact]
	public void DragTwistZ_DragsKeepingTheGrabOffset_TwistsByItsChild_ThenHoldsTillTheNextTouch()
	{
		Scene s = new Scene();
		DragTwistZ d = Twister(s);
		GameObject go = d.gameObject, child = s.Obj("child", d.transform);
		s.Load();
		go.transform.position = new Vector3(1, 1, 5);
		T(E.TouchStart, go, 2, 3);
		T(E.DragStart, go, 2, 3);
		T(E.Drag, go, 4, 0);
		Assert.Equal(new Vector3(3, -2, 5), go.transform.position);

		// The twist lands on a child, yet the parent DragTwistZ turns by the full 30 degrees, and
		// pinching stays off until TwistEnd.
		T(E.TouchStart2Fingers, child);
		Assert.False(EasyTouch.PinchEnabled);
		T(E.Twist, child, twist: 30);
		Assert.Equal(30, go.transform.eulerAngles.z, 0.01f);
		T(E.TwistEnd, child);
		Assert.True(EasyTouch.PinchEnabled);
		// After the twist ends, drags are held until a new touch, so the drag to (9,9) leaves the
		// position where it was.
		T(E.Drag, go, 9, 9);
		Assert.Equal(new Vector3(3, -2, 5), go.transform.position);

		// A fresh touch at (4,0) with the object at (3,-2) makes the same (-1,-2) offset, so a
		// drag to (5,0) gives (4,-2).
		T(E.TouchStart, go, 4, 0);
		T(E.DragStart, go, 4, 0);
		T(E.Drag, go, 5, 0);
		Assert.Equal(new Vector3(4, -2, 5), go.transform.position);
	}

	[Fact]
	public void DragTwistZ_IgnoresOtherFingersAndObjects_InvertsOnItself_CancelEndsTheTwist()
	{
		Scene s = new Scene();
		DragTwistZ d = Twister(s, invert: true);
		GameObject go = d.gameObject, still = s.Make<DragTwistZ>().gameObject;
		s.Load();
		// The second DragTwistZ keeps its default settings, and a twist on it leaves pinching on
		// and its rotation at identity.
		T(E.TouchStart2Fingers, still);
		T(E.Twist, still, twist: 30);
		Assert.True(EasyTouch.PinchEnabled);
		Assert.Equal(Quaternion.identity, still.transform.rotation);

		// The drag starts with finger 1, so the finger-0 drag is ignored, and a finger-1 drag over
		// the other object is ignored too.
		T(E.DragStart, go, 0, 0, finger: 1);
		T(E.Drag, go, 5, 5);
		T(E.Drag, still, 5, 5, finger: 1);
		Assert.Equal(Vector3.zero, go.transform.position);

		T(E.TouchStart2Fingers, go);
		Assert.False(EasyTouch.PinchEnabled);
		// invertTwist turns 30 degrees into -30, which eulerAngles reads back in 0..360 as 330.
		T(E.Twist, go, twist: 30);
		Assert.Equal(330, go.transform.eulerAngles.z, 0.01f);
		T(E.TouchStart, go);	// clears the hold, but the twist goes on
		T(E.Drag, go, 5, 5, finger: 1);
		Assert.Equal(Vector3.zero, go.transform.position);
		T(E.Cancel2Fingers, go);
		Assert.True(EasyTouch.PinchEnabled);
		// Once Cancel2Fingers has ended the twist, the finger-1 drag is heard again; every touch
		// here was at (0,0) with the object at the origin, so the offset is zero and it lands on
		// (5,5,0).
		T(E.Drag, go, 5, 5, finger: 1);
		Assert.Equal(new Vector3(5, 5, 0), go.transform.position);
	}

	[Fact]
	public void DragTwistZ_ReleaseTouchDeafensItForTheFrameOnly_CancelTouchForGood()
	{
		Scene s = new Scene();
		DragTwistZ d = Twister(s);
		GameObject go = d.gameObject;
		s.Load();
		T(E.DragStart, go);
		// The drag started at (0,0) over an object at the origin, so any drag that is heard puts
		// the object exactly on the touch position.
		d.ReleaseTouch();
		T(E.Drag, go, 1, 0);
		Assert.Equal(Vector3.zero, go.transform.position);
		Host.Frame();
		T(E.Drag, go, 2, 0);
		Assert.Equal(new Vector3(2, 0, 0), go.transform.position);
		// A Host.Frame runs before the next drag, which shows that the cancel outlasts the frame
		// boundary that ended ReleaseTouch.
		d.CancelTouch();
		Host.Frame();
		T(E.Drag, go, 3, 0);
		Assert.Equal(new Vector3(2, 0, 0), go.transform.position);
	}

	[Fact]
	public void DragLocalConstrants_KeepTheLocalPositionInTheBoxEachLateUpdate()
	{
		Scene s = new Scene();
		Transform box = s.Obj("box").transform;
		box.position = new Vector3(10, 10, 10);
		// Bounds are x -1..1, y up to 2 with minY left unset, and z pinned at 3.
		DragLocalConstrant n = s.Add<DragLocalConstrant>(s.Obj("n", box), c => { c.minX = -1; c.maxX = 1; c.maxY = 2; c.minZ = c.maxZ = 3; });
		DragLocalConstrantGizmo g = s.Add<DragLocalConstrantGizmo>(s.Obj("g", box), c => { c.min = s.Obj("min", box).transform; c.max = s.Obj("max", box).transform; });
		g.max.localPosition = new Vector3(2, 2, 2);
		s.Load();
		// Trace: local (5,-3,0) clamps to (1,0,3), with y stopping at 0 from the unset minY; the
		// parent at (10,10,10) shows the clamp works in local space. The gizmo's box runs from the
		// min marker at the local origin to (2,2,2), so (-1,3,1) becomes (0,2,1).
		n.transform.localPosition = new Vector3(5, -3, 0);
		g.transform.localPosition = new Vector3(-1, 3, 1);
		Host.Frame();
		Assert.Equal(new Vector3(1, 0, 3), n.transform.localPosition);
		Assert.Equal(new Vector3(0, 2, 1), g.transform.localPosition);
	}

	/// <summary>
	/// Builds an extender over two constraints with a 0.5 s delay and three bound sets, indexed 0,
	/// 1 and 2 in each ext array; the tests place the swap object against set 1's minimum.
	/// </summary>
	static DragLocalConstExtend Extender(Scene s, bool useY, GameObject[] swap)
	{
		DragLocalConstrant[] cons = { s.Make<DragLocalConstrant>(), s.Make<DragLocalConstrant>() };
		return s.Make<DragLocalConstExtend>(e =>
		{
			e.delay = 0.5f; e.totalModulus = 3; e.useX = !useY; e.useY = useY; e.separationIndex = 1;
			e.extMinX = new float[] { -1, 1, -3 }; e.extMaxX = new float[] { 1, 3, 5 };
			e.extMinY = new float[] { -2, 2, -4 }; e.extMaxY = new float[] { 2, 4, 6 };
			e.dragLocalConstrant = cons; e.swapObj = swap;
		});
	}

	/// <summary>
	/// Checks that both constraints hold the set's X and Y limits, in min-X, max-X, min-Y, max-Y
	/// order.
	/// </summary>
	static void AssertBounds(DragLocalConstExtend e, int set)
	{
		Assert.All(e.dragLocalConstrant, c => Assert.Equal(new[] { e.extMinX[set], e.extMaxX[set], e.extMinY[set], e.extMaxY[set] }, new[] { c.minX, c.maxX, c.minY, c.maxY }));
	}

	/// <summary>
	/// Makes a modulus counter that starts at current, wraps at totalModulus 3 and points only at
	/// this extender.
	/// </summary>
	static DragLocalConstExtendMod Mod(Scene s, DragLocalConstExtend e, int current)
	{
		return s.Make<DragLocalConstExtendMod>(m => { m.currentModulus = current; m.totalModulus = 3; m.dragLocalConstExtend = new[] { e }; });
	}

	[Fact]
	public void DragLocalConstExtend_AfterTheDelaySetsTheBoundsByTheSideOfTheActiveSwapObject()
	{
		Scene s = new Scene();
		// swap1 starts inactive, so swap0 is the active swap object until the test expects them to
		// exchange.
		GameObject[] swap = { s.Obj("swap0"), s.Obj("swap1", null, false) };
		DragLocalConstExtend e = Extender(s, false, swap);
		DragLocalConstExtendMod mod = Mod(s, e, 0);
		s.Load();
		// Across the three steps the counter goes from 0 to 1, 2 and 0, matching the sets asserted
		// after each step.
		Action step = () => { e.SetConstraint(); mod.AddMod(); };
		swap[0].transform.localPosition = new Vector3(1, 0, 0);
		step();
		// Nothing changes before the 0.5 s delay: at 0.4 s maxX is still its unset 0, and by 0.6 s
		// set 1 is in place.
		Host.Run(0.4f);
		Assert.Equal(0, e.dragLocalConstrant[1].maxX);
		Host.Run(0.2f);
		AssertBounds(e, 1);
		Assert.True(swap[0].activeSelf && !swap[1].activeSelf);

		// x 0.9 now lies below extMinX[1] = 1; the swap objects exchange, and the newly active one
		// takes over the local position.
		swap[0].transform.localPosition = new Vector3(0.9f, 7, 0);
		step();
		Host.Run(0.6f);
		AssertBounds(e, 2);
		Assert.True(swap[1].activeSelf && !swap[0].activeSelf);
		Assert.Equal(new Vector3(0.9f, 7, 0), swap[1].transform.localPosition);

		step();
		Host.Run(0.6f);
		AssertBounds(e, 0);
	}

	[Fact]
	public void DragLocalConstExtend_TakesTheModSetDuringTheDelay_AndTheYSideWithUseY()
	{
		Scene s = new Scene();
		GameObject[] swap = { s.Obj("swap0"), s.Obj("swap1", null, false) };
		DragLocalConstExtend e = Extender(s, true, swap);
		DragLocalConstExtendMod mod = Mod(s, e, 2);
		s.Load();
		// After this first step the counter is left alone, so sets 2 and 1 below come only from
		// where the active swap object sits.
		e.SetConstraint();
		mod.AddMod();	// 0 replaces the extender's own 1
		Host.Run(0.6f);
		AssertBounds(e, 0);

		swap[0].transform.localPosition = new Vector3(5, 1.9f, 0);	// x above extMinX[1], y below extMinY[1]
		e.SetConstraint();
		Host.Run(0.6f);
		AssertBounds(e, 2);
		// y 2 equals extMinY[1] rather than falling below it, so set 1 follows and swap0 becomes
		// active again, taking the moved position.
		swap[1].transform.localPosition = new Vector3(-9, 2, 0);
		e.SetConstraint();
		Host.Run(0.6f);
		AssertBounds(e, 1);
		Assert.True(swap[0].activeSelf && !swap[1].activeSelf);
		Assert.Equal(new Vector3(-9, 2, 0), swap[0].transform.localPosition);
	}

	/// <summary>
	/// The collider centre starts at (1,1,1) and the multiplier is 2; dragX picks the drag object's
	/// axis (X, else Y), and colX picks the centre's axis (X, else Y).
	/// </summary>
	static DragColDelta ColDelta(Scene s, bool dragX, bool colX)
	{
		BoxCollider col = s.Add<BoxCollider>(s.Obj("col"), c => c.center = new Vector3(1, 1, 1));
		return s.Make<DragColDelta>(c => { c.dragObj = s.Obj("drag").transform; c.useDragObjX = dragX; c.useDragObjY = !dragX; c.moveCol = col; c.useMoveColX = colX; c.useMoveColY = !colX; c.multiplier = 2; });
	}

	[Fact]
	public void DragColDelta_ShiftsTheCentreByTheDraggedDistanceTimesTheMultiplier()
	{
		Scene s = new Scene();
		DragColDelta d = ColDelta(s, true, true);
		s.Load();
		d.dragObj.localPosition = new Vector3(1, 5, 0);
		d.StorePos();
		d.dragObj.localPosition = new Vector3(4, 5, 0);
		// Trace: x moves from 1 to 4, so 3 × 2 = 6 is added to the centre's x, giving 1 + 6 = 7; y
		// stays 1 and z ends at 0.
		d.Move();
		Assert.Equal(new Vector3(7, 1, 0), d.moveCol.center);
	}

	[Fact]
	public void DragColDelta_MovesTheCentreByTheDistanceOnTheStoredDragAxis_WhenTheAxesDiffer()
	{
		Scene s = new Scene();
		DragColDelta d = ColDelta(s, true, false), e = ColDelta(s, false, true);
		s.Load();
		d.dragObj.localPosition = e.dragObj.localPosition = new Vector3(1, 5, 0);
		d.StorePos();
		e.StorePos();
		d.dragObj.localPosition = new Vector3(4, 5, 0);
		e.dragObj.localPosition = new Vector3(1, 6, 0);
		// d reads a step of 3 on x and adds 6 to the centre's y (1 to 7); e reads a step of 1 on y
		// and adds 2 to x (1 to 3).
		d.Move();
		e.Move();
		Assert.Equal(new Vector3(1, 7, 0), d.moveCol.center);
		Assert.Equal(new Vector3(3, 1, 0), e.moveCol.center);
	}

	[Fact]
	public void DragPosNormalized_MapsXBetweenTheMarkersOntoTheAnimatedZ_AnimToFinishGoesToAnimMax()
	{
		Scene s = new Scene();
		GameObject[] anims = { s.Obj("a"), s.Obj("b") };
		DragPosNormalized d = s.Make<DragPosNormalized>(c => { c.min = s.Obj("min").transform; c.max = s.Obj("max").transform; c.objAnim = anims; c.animMax = 2; });
		d.max.localPosition = new Vector3(10, 0, 0);
		anims[1].transform.localPosition = new Vector3(3, 4, 0);
		s.Load();
		// Trace: x 5 between markers at 0 and 10 is 0.5, and times animMax 2 that gives z 1 on
		// every animated object, whose x and y stay as they were.
		d.transform.localPosition = new Vector3(5, 0, 0);
		Host.Frame();
		Assert.Equal(1, anims[0].transform.localPosition.z);
		Assert.Equal(new Vector3(3, 4, 1), anims[1].transform.localPosition);
		// x 20 and x -5 lie beyond the markers, and z clamps to 2 and to 0.
		d.transform.localPosition = new Vector3(20, 0, 0);
		Host.Frame();
		Assert.Equal(2, anims[0].transform.localPosition.z);
		d.transform.localPosition = new Vector3(-5, 0, 0);
		Host.Frame();
		Assert.Equal(0, anims[0].transform.localPosition.z);
		// AnimToFinish sets every animated z to animMax, with no frame run and the object still at
		// -5.
		d.AnimToFinish();
		Assert.All(anims, a => Assert.Equal(2, a.transform.localPosition.z));
	}

	[Fact]
	public void AnimDrags_ScrubWithinTheClampUntilAnimToFinish()
	{
		Scene s = new Scene();
		Animation a = Anim(s), b = Anim(s);
		// The time set before Load is not kept: after Load the clip has speed 0 and time 0.
		a["clip"].normalizedTime = 0.5f;
		AnimDrag d = s.Make<AnimDrag>(c => { c.anim = a; c.x = true; c.max = 4; c.clampMax = 0.9f; });
		AnimDragGizmo g = s.Make<AnimDragGizmo>(c => { c.anim = b; c.y = true; c.min = s.Obj("min").transform; c.max = s.Obj("max").transform; c.animMax = 1; });
		g.max.localPosition = new Vector3(0, 2, 0);
		GameObject obj = s.Obj("dragged");
		s.Load();
		Assert.Equal(0, a["clip"].speed);
		Assert.Equal(0, N(a));
		// Trace: x 1 of max 4 gives 0.25 for a; y 1.5 between markers at 0 and 2 gives 0.75 for b.
		obj.transform.localPosition = new Vector3(1, 1.5f, 0);
		d.MoveAnim(obj);
		g.MoveAnim(obj);
		Assert.Equal(0.25f, N(a));
		Assert.Equal(0.75f, N(b));
		// 8 / 4 = 2 is over clampMax, so a stops at 0.9.
		obj.transform.localPosition = new Vector3(8, 8, 0);
		d.MoveAnim(obj);
		Assert.Equal(0.9f, N(a), 1e-6f);

		// After AnimToFinish both clips hold 1 even with the dragged object back at the origin.
		d.AnimToFinish();
		g.AnimToFinish();
		obj.transform.localPosition = Vector3.zero;
		d.MoveAnim(obj);
		g.MoveAnim(obj);
		Assert.Equal(1, N(a));
		Assert.Equal(1, N(b));
	}

	[Fact]
	public void AnimDragGizmo_XPathScrubsAndEnablesTheAnimation()
	{
		Scene s = new Scene();
		Animation b = Anim(s);
		AnimDragGizmo g = s.Make<AnimDragGizmo>(c => { c.anim = b; c.x = true; c.min = s.Obj("min").transform; c.max = s.Obj("max").transform; c.animMax = 1; });
		g.max.localPosition = new Vector3(2, 0, 0);
		GameObject obj = s.Obj("dragged");
		s.Load();
		// x 1 between markers at 0 and 2 gives 0.5, and the animation turned off after Load is
		// turned back on.
		b.enabled = false;
		obj.transform.localPosition = new Vector3(1, 3, 0);
		g.MoveAnim(obj);
		Assert.Equal(0.5f, N(b));
		Assert.True(b.enabled);
	}

	[Fact]
	public void AnimRots_ScrubByTheAngleTurnedFromTheStart()
	{
		Scene s = new Scene();
		Animation a = Anim(s), b = Anim(s);
		Transform rot = s.Obj("rot").transform;
		rot.localRotation = Quaternion.Euler(0, 0, 10);
		AnimRot r = s.Make<AnimRot>(c => { c.anim = a; c.max = 110; c.animMax = 1; c.baseRotObj = c.rotObj = rot; });
		AnimRotUpdate u = s.Make<AnimRotUpdate>(c => { c.anim = b; c.min = s.Obj("min").transform; c.max = s.Obj("max").transform; c.animMax = 1; c.baseRotObj = c.rotObj = rot; });
		u.min.localRotation = Quaternion.Euler(0, 0, 20);
		u.max.localRotation = Quaternion.Euler(0, 0, 110);
		s.Load();
		Host.Frame();
		// The turn goes from 10 to 65 degrees. For a, 55 of max 110 gives 0.5; b, with markers at
		// 20 and 110, gives (65 - 20) / 90 = 0.5 and is driven only by the frame that follows.
		rot.Rotate(0, 0, 55);
		r.MoveAnim(rot.gameObject);
		Host.Frame();
		Assert.Equal(0.5f, N(a), 1e-3f);
		Assert.Equal(0.5f, N(b), 1e-3f);
	}

	[Fact]
	public void AnimationByPos_SetsTheAnimatorSpeedByTheDistanceMovedFromStart_XThenY()
	{
		Scene s = new Scene();
		Animator an = s.Make<Animator>();
		AnimationByPos p = s.Make<AnimationByPos>(c => { c.moveX = true; c.anim = an; c.speed = 2; c.obj = s.Obj("obj").transform; c.start = s.Obj("start").transform; c.end = s.Obj("end").transform; });
		p.end.localPosition = new Vector3(-4, 6, 8);
		s.Load();
		Host.Frame();
		Assert.Equal(0, an.speed);
		// Trace: with moveX, x -1 of the end's -4 is 0.25, and times speed 2 that gives 0.5.
		p.obj.localPosition = new Vector3(-1, 3, 0);
		Host.Frame();
		Assert.Equal(0.5f, an.speed);
		// With Y and Z both on, the expected 1 matches y alone (3 of 6, times 2); z, still 0 of 8,
		// would give 0.
		p.moveX = false;
		p.moveY = p.moveZ = true;
		Host.Frame();
		Assert.Equal(1, an.speed);
	}

	static CamRotationYInertia Cam(Scene s)
	{
		s.Make<EasyTouch>();
		return s.Make<CamRotationYInertia>(c => c.speed = 1);
	}

	/// <summary>
	/// Raises a horizontal Drag with no picked object, which is the input the camera turns by.
	/// </summary>
	static void Swipe(float dx) { Assert.True(EasyTouch.Raise(E.Drag, new Gesture { deltaPosition = new Vector2(dx, 0) })); }

	[Fact]
	public void AnimTriggerSwipe_FiresBySwipeSide_TheOtherWayWhileTheCameraIsReversed()
	{
		Scene s = new Scene();
		CamRotationYInertia cam = Cam(s);
		AnimTriggerSwipe sw = s.Make<AnimTriggerSwipe>(c => { c.anim = s.Make<Animator>(); c.camRotationYInertia = cam; });
		s.Load();
		// Before any swipe, a right swipe (1,0) fires "forward" and a left one fires "back"; once
		// the 150 drag has left the camera reversed, the same two swipes fire the opposite
		// triggers.
		sw.RunTrigger(new Vector2(1, 0));
		sw.RunTrigger(new Vector2(-1, 0));
		Swipe(150);
		Assert.True(cam.isReversed);
		sw.RunTrigger(new Vector2(1, 0));
		sw.RunTrigger(new Vector2(-1, 0));
		Assert.Equal(new[] { "forward", "back", "back", "forward" }, sw.anim.TriggersSet);
	}

	[Fact]
	public void CamRotationYInertia_TurnsOnAfterReleaseDyingAway_NotWhileDraggingOrPaused()
	{
		Scene s = new Scene();
		CamRotationYInertia cam = Cam(s);
		s.Load();
		Swipe(100);
		Host.Frame();
		Assert.Equal(100, cam.transform.eulerAngles.y, 0.01f);
		EasyTouch.Raise(E.DragEnd, new Gesture());
		// Time.timeScale is static and shared with other tests; at 0 the inertia does not turn,
		// and it is set back to 1 before the next frame.
		Time.timeScale = 0;
		Host.Frame();
		Assert.Equal(100, cam.transform.eulerAngles.y, 0.01f);
		Time.timeScale = 1;
		Host.Frame();
		Assert.Equal(192.1875f, cam.transform.eulerAngles.y, 0.01f);	// 100 more, less 5/64 of it
		// Each frame's turn is 59/64 of the one before, so the turns after the first 100 sum to
		// 100 × (59/64) / (5/64).
		Host.Run(10);
		Assert.Equal(200, cam.transform.eulerAngles.y, 0.1f);	// 100 + 100 x 59/5, less 3 turns
		Assert.True(cam.isReversed);
	}

	/// <summary>
	/// Wires an EnableOnDrag and a FaceObjColorFadeOnDrag to the same moved object and a start
	/// marker at (1,1,1), with one renderer, a 0.5 s delay and lerpSpeed 2; the shown object starts
	/// inactive.
	/// </summary>
	static void OnDragScene(Scene s, out Transform moved, out GameObject shown, out Renderer r, out FaceObjColorFadeOnDrag f)
	{
		Transform start = s.Obj("start").transform, m = moved = s.Obj("moved").transform;
		GameObject o = shown = s.Obj("shown", null, false);
		Renderer rr = r = s.Add<Renderer>(s.Obj("face"));
		s.Make<EnableOnDrag>(c => { c.obj = new[] { o }; c.moveObj = m; c.startPos = start; });
		f = s.Make<FaceObjColorFadeOnDrag>(c => { c.moveObj = m; c.startPos = start; c.rend = new[] { rr }; c.delay = 0.5f; c.lerpSpeed = 2; });
		start.position = new Vector3(1, 1, 1);
		s.Load();
	}

	[Fact]
	public void OnDrag_ShowsTheObjectsAndFadesOnceTheMovedObjectLeavesTheThreshold()
	{
		Scene s = new Scene();
		OnDragScene(s, out Transform moved, out GameObject shown, out Renderer r, out FaceObjColorFadeOnDrag f);
		// Each axis is 0.09 off the start and nothing fires, while moving z 0.2 below it does.
		moved.position = new Vector3(1.09f, 0.91f, 1.09f);
		Host.Run(1);
		Assert.False(shown.activeSelf || f.fade);
		moved.position = new Vector3(1, 1, 0.8f);
		Host.Frame();
		Assert.True(shown.activeSelf);
		// The first 0.5 s is the delay; the next 0.25 s at lerpSpeed 2 is half the blend, giving
		// mid grey with alpha 1.
		Host.Run(0.5f);
		Host.Run(0.25f);
		Assert.True(f.fade);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f), r.material.GetColor("_TintColor"));
	}

	[Fact]
	public void OnDrag_ActsOnlyOnce_AndTheFadeStopsAtTheEndColour()
	{
		Scene s = new Scene();
		OnDragScene(s, out Transform moved, out GameObject shown, out Renderer r, out FaceObjColorFadeOnDrag f);
		f.lerpSpeed = 0.5f;	// a blend of two seconds
		moved.position = new Vector3(2, 1, 1);
		Host.Frame();
		// The test hides the shown object itself; 4.5 s covers the 0.5 s delay and the two-second
		// blend, which ends on black.
		shown.SetActive(false);
		Host.Run(4.5f);
		Assert.False(f.fade);
		Assert.Equal(Color.black, r.material.GetColor("_TintColor"));
		// Resetting the tint to white and waiting a second shows that both behaviours acted only
		// once: nothing shows again or fades again.
		r.material.SetColor("_TintColor", Color.white);
		Host.Run(1);
		Assert.False(shown.activeSelf || f.fade);
		Assert.Equal(Color.white, r.material.GetColor("_TintColor"));
	}
}
