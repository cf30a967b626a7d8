/*
 * Drives the input components with synthetic fingers and checks what they report afterwards,
 * either in their static fields or on the object they move or scale. Each test builds its objects
 * first and then feeds frames. Host.touchFrames slides one finger from a start point to an end
 * point over a time and can call a handler along the way. Input.SetTouches followed by Engine.Step
 * puts an exact set of touches into a single frame. The tests lift every finger by stepping a
 * frame with no SetTouches before it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ComponentScene;
using autoRun;
using EventTriggerSupporter;

// Touch, drag, pinch, long press and picking components on objects of a loaded scene; the fingers go through
// the host's input (Host.touchFrames, or Input.SetTouches then a frame).
public class Components_InputTests {
	/// <summary>
	/// Only id, position and phase are filled in; every other Touch field keeps its default.
	/// </summary>
	static Touch finger(int id, float x, float y, TouchPhase phase) {
		return new Touch { fingerId = id, position = new Vector2(x, y), phase = phase };
	}
	// two fingers on a line at y 568, for one frame
	static void fingers(TouchPhase phase, float x1, float x2) {
		// Both fingers share y 568, so their gap is just x2 minus x1: 220 and 420 are 200 apart,
		// and 170 and 470 are 300.
		Input.SetTouches(finger(0, x1, 568, phase), finger(1, x2, 568, phase));
		Engine.Step(Host.step);
	}
	static GameObject box(string name, int layer, Vector3 position) {
		// The BoxCollider gives raycasts something to hit, and the layer is what
		// ObjectTouchChecker filters on.
		GameObject go = make(name, typeof(BoxCollider));
		go.layer = layer;
		go.transform.position = position;
		return go;
	}
	static Camera camera(Vector3 position, Vector3 angles) {
		GameObject go = make("mainCamera", typeof(Camera));
		// MainCamera is the tag Unity's Camera.main looks for, so components that ask for the main
		// camera find this one.
		go.tag = "MainCamera";
		go.transform.position = position;
		go.transform.eulerAngles = angles;
		return go.GetComponent<Camera>();
	}

	// ---- DragEvent / DropEvent / PointerDownEvent ----
	[Fact]
	public void DragEventCarriesItsTargetUnderTheFingerUntilReleased() {
		DragEvent drag = open<DragEvent>(typeof(Image));
		// Pointing targetRectT at its own RectTransform makes the drag move the same object that
		// receives the touch.
		drag.targetRectT = drag.GetComponent<RectTransform>();
		drag.transform.position = new Vector3(100, 100, 0);
		// The callback calls the panel's touchDown handler, which arms the drag. After a 0.3 s
		// slide from (110, 90) to (300, 500), the object sits exactly on the last finger point and
		// keeps no offset from where the finger started.
		Host.touchFrames(110, 90, 300, 500, 0.3f, () => Host.call("Panel", "touchDown", "event"));
		Assert.Equal(new Vector3(300, 500, 0), drag.transform.position);
		Assert.False(drag.isPlaying);
		// Without the touchDown call this second slide leaves the object where it was, so finger
		// movement alone does not drag it.
		Host.touchFrames(500, 900, 600, 1000, 0.3f);
		Assert.Equal(new Vector3(300, 500, 0), drag.transform.position);
	}

	[Fact]
	public void DropEventAnswersAnObjectDroppedOnIt() {
		DropEvent drop = open<DropEvent>(typeof(Image));
		var log = new List<string>();
		// Debug.output is pointed at the list so the drop handler's log line can be checked.
		Debug.output = log.Add;
		drop.SendMessage("OnDrop", make("Card"));
		Assert.Contains("called", log);
	}

	[Fact]
	public void PointerDownEventHandsItsObjectToTheSceneCode() {
		PointerDownEvent button = open<PointerDownEvent>(typeof(Image));
		var pressed = new List<GameObject>();
		button.src.AddListener(pressed.Add);
		// A touch that starts and ends at (320, 568) with no duration is a tap; its callback runs
		// the panel's runCode handler.
		Host.touchFrames(320, 568, 320, 568, 0, () => Host.call("Panel", "runCode"));
		Assert.Equal(new[] { button.gameObject }, pressed);
	}

	// ---- PinchObjectScaling / ScreenPinchChecker ----
	[Fact]
	public void PinchScalesTheObjectWithinItsLimits() {
		PinchObjectScaling pinch = open<PinchObjectScaling>();
		pinch.scaleMin = 0.5f; pinch.scaleMax = 1.5f;
		fingers(TouchPhase.Began, 220, 420);
		pinch.touchDown(); pinch.touchDown();
		// Spreading the fingers from 200 to 300 apart takes the scale from 1 to 1.2, as asserted
		// below.
		fingers(TouchPhase.Moved, 170, 470);
		pinch.dragging();
		Assert.Equal(1.2f, pinch.transform.localScale.x, 3);
		// Closing back to 200 apart multiplies the scale by 0.8, from 1.2 to 0.96.
		fingers(TouchPhase.Moved, 220, 420);
		pinch.dragging();
		Assert.Equal(1.2f * 0.8f, pinch.transform.localScale.x, 3);
		// A spread to 640 apart leaves the scale unchanged at 0.96 rather than setting it to the
		// 1.5 limit.
		fingers(TouchPhase.Moved, 0, 640);
		pinch.dragging();
		Assert.Equal(0.96f, pinch.transform.localScale.x, 3);
		fingers(TouchPhase.Ended, 0, 640);
		// After touchUp, dragging no longer changes the scale even though the fingers move.
		pinch.touchUp();
		fingers(TouchPhase.Moved, 200, 440);
		pinch.dragging();
		Assert.Equal(0.96f, pinch.transform.localScale.x, 3);
	}

	[Fact]
	public void ScreenPinchCheckerFollowsATwoFingerPinch() {
		open<ScreenPinchChecker>();
		Engine.Step(Host.step);
		fingers(TouchPhase.Began, 220, 420);
		Assert.Equal(ScreenPinchChecker.PinchState.pinchStart, ScreenPinchChecker.nowPinchState);
		// firstDistance is the gap at the start: 420 minus 220.
		Assert.Equal(200f, ScreenPinchChecker.firstDistance);
		fingers(TouchPhase.Moved, 170, 470);
		fingers(TouchPhase.Moved, 120, 520);
		// At 300 and then 400 apart, newPlusDistance is the last frame's change and
		// totalPlusDistance is the change since the start. Both are signed as earlier gap minus
		// current gap: 300 − 400 = −100 and 200 − 400 = −200.
		Assert.Equal(ScreenPinchChecker.PinchState.pinching, ScreenPinchChecker.nowPinchState);
		Assert.Equal(-100f, ScreenPinchChecker.newPlusDistance);
		Assert.Equal(-200f, ScreenPinchChecker.totalPlusDistance);
		// A frame with no touches ends the pinch, and the frame after that returns to noPinch, so
		// pinchEnd lasts one frame.
		Engine.Step(Host.step);
		Assert.Equal(ScreenPinchChecker.PinchState.pinchEnd, ScreenPinchChecker.nowPinchState);
		Engine.Step(Host.step);
		Assert.Equal(ScreenPinchChecker.PinchState.noPinch, ScreenPinchChecker.nowPinchState);
	}

	[Fact]
	public void ScreenPinchCheckerStartsAPinchForOneFrameEvenWithoutMoving() {
		open<ScreenPinchChecker>();
		Engine.Step(Host.step);
		fingers(TouchPhase.Began, 220, 420);
		// Stationary fingers still move the state on from pinchStart to pinching.
		fingers(TouchPhase.Stationary, 220, 420);
		Assert.Equal(ScreenPinchChecker.PinchState.pinching, ScreenPinchChecker.nowPinchState);
		// lifted at once after the start
		fingers(TouchPhase.Began, 220, 420);
		// The bare frame that follows ends it the same way as after a moving pinch.
		Engine.Step(Host.step);
		Assert.Equal(ScreenPinchChecker.PinchState.pinchEnd, ScreenPinchChecker.nowPinchState);
		Engine.Step(Host.step);
		Assert.Equal(ScreenPinchChecker.PinchState.noPinch, ScreenPinchChecker.nowPinchState);
	}

	// ---- ScreenTouchChecker ----
	[Fact]
	public void ScreenTouchCheckerFlagsEachPhaseOfATouchForOneFrame() {
		open<ScreenTouchChecker>();
		// Joins the names of whichever of the four flags are set, so one string shows the whole
		// frame.
		string flags() {
			return (ScreenTouchChecker.isTouchDown ? "down " : "") + (ScreenTouchChecker.isTouchMove ? "move " : "")
				+ (ScreenTouchChecker.isTouchStop ? "stop " : "") + (ScreenTouchChecker.isTouchUp ? "up" : "");
		}
		var seen = new List<string>();
		// Each phase gets its own frame for finger 3, and only the matching flag is set in that
		// frame. The bare frame after Ended clears them all, which gives the empty string last.
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Stationary, TouchPhase.Ended }) {
			Input.SetTouches(finger(3, 200, 300, phase));
			Engine.Step(Host.step);
			seen.Add(flags());
		}
		Engine.Step(Host.step);
		seen.Add(flags());
		Assert.Equal(new[] { "down ", "move ", "stop ", "up", "" }, seen);
		// Finger 3 is still moving when finger 5 begins, and the first-touch-down id is 5, the one
		// that began in this frame; positions are then looked up by fingerId.
		Input.SetTouches(finger(3, 200, 300, TouchPhase.Moved), finger(5, 400, 700, TouchPhase.Began));
		Engine.Step(Host.step);
		Assert.Equal(5, ScreenTouchChecker.getFirstTouchDownID);
		Assert.Equal(new Vector2(400, 700), ScreenTouchChecker.getTouchPositionFromID(5));
	}

	// ---- ObjectTouchChecker ----
	// a camera 10 above the origin looking down: the screen's centre is the origin
	static void field() {
		Host.Start(null, "Title");
		camera(new Vector3(0, 10, 0), new Vector3(90, 0, 0));
		// A floor 0.1 thick has its top face at y 0.05, the hit point asserted below. The part
		// stands above it, closer to the camera.
		box("Floor", 8, Vector3.zero).transform.localScale = new Vector3(4, 0.1f, 4);
		box("Part", 10, new Vector3(0, 1, 0));
	}

	[Fact]
	public void ObjectTouchCheckerPicksTheNearestObjectOfTheAskedLayer() {
		field();
		// The same ray through the centre returns a different object for each layer, so the layer
		// argument picks the object, not only the nearest hit.
		Assert.Equal("Part", ObjectTouchChecker.getObjectFromTouchPosition(new Vector2(320, 568), 10).name);
		Assert.Equal("Floor", ObjectTouchChecker.getObjectFromTouchPosition(new Vector2(320, 568), 8).name);
		Assert.True(Vector3.Distance(new Vector3(0, 0.05f, 0), ObjectTouchChecker.getHitPointFromTouchPosition(new Vector2(320, 568), 8)) < 1e-4f);
		// A ray near the screen's corner passes outside the 4-by-4 floor, so nothing is found.
		Assert.Null(ObjectTouchChecker.getObjectFromTouchPosition(new Vector2(10, 10), 8));
		Input.SetTouches(finger(0, 320, 568, TouchPhase.Began));
		Engine.Step(Host.step);
		// This lookup reads the first touch of the current frame, set just above.
		Assert.Equal("Part", ObjectTouchChecker.getObjectFromFristTouch(10).name);
	}

	/// <summary>
	/// Counts calls to TouchedRunCode; the method is private, so only a call by name, such as a
	/// message, can reach it.
	/// </summary>
	public class Tapped : MonoBehaviour {
		public int count;
		void TouchedRunCode() { count++; }
	}

	[Fact]
	public void ObjectTouchCheckerRunsTheCodeOfATappedObjectOnItsLayer() {
		field();
		Tapped part = GameObject.Find("Part").AddComponent<Tapped>(), floor = GameObject.Find("Floor").AddComponent<Tapped>();
		// Taps are handled only when a checker instance is in the scene; the static lookups above
		// needed none.
		make("ObjectTouchChecker", typeof(ObjectTouchChecker));
		ObjectTouchChecker.targetLayerMaskIndexForAutoRunObject = 10;
		Host.Run("touch 320 568");
		Assert.Equal(1, part.count);
		Host.Run("touch 320 568");
		Assert.Equal(2, part.count);
		ObjectTouchChecker.targetLayerMaskIndexForAutoRunObject = 8;
		// With the layer switched to 8, a nearby tap reaches the floor and Part's count stays at
		// 2.
		Host.Run("touch 330 578");
		Assert.Equal(1, floor.count);
		ObjectTouchChecker.isActive = false;
		Host.Run("touch 320 568");
		Assert.Equal(1, floor.count);
		Assert.Equal(2, part.count);
	}

	// ---- TouchingTimeCounter ----
	static TouchingTimeCounter counter() {
		TouchingTimeCounter counter = open<TouchingTimeCounter>();
		counter.countTime = 1f;
		counter.mainPanel = make("MainPanel");
		counter.effectPrehab = make("Gauge");
		// The gauge's Image child is what gets filled; passing false keeps the child's local
		// values.
		make("Fill", typeof(Image)).transform.SetParent(counter.effectPrehab.transform, false);
		return counter;
	}

	[Fact]
	public void TouchingTimeCounterCompletesALongPressAndClearsItsGauge() {
		TouchingTimeCounter c = counter();
		// Half a second is shorter than countTime, so the status is back at Standby.
		Host.touchFrames(200, 300, 200, 300, 0.5f, () => Host.call("Panel", "start", "0"));
		Assert.Equal(TouchingTimeCounter.Status.Standby, c.nowStatus);
		// A 1.5 s hold completes the press and leaves no gauge under mainPanel.
		Host.touchFrames(200, 300, 200, 300, 1.5f, () => Host.call("Panel", "start", "0"));
		Assert.Equal(TouchingTimeCounter.Status.Completion, c.nowStatus);
		Assert.Equal(0, c.mainPanel.transform.childCount);
		// a finger that slides away is no long press
		Host.touchFrames(200, 300, 300, 300, 1.5f, () => Host.call("Panel", "start", "0"));
		Assert.Equal(TouchingTimeCounter.Status.Standby, c.nowStatus);
	}

	[Fact]
	public void TouchingTimeCounterFillsItsGaugeUnderTheFinger() {
		TouchingTimeCounter c = counter();
		Input.SetTouches(finger(0, 200, 300, TouchPhase.Began));
		Engine.Step(Host.step);
		c.start(0);
		// Fifteen held frames leave the press unfinished, with the gauge about half full and
		// placed at the finger.
		for (int i = 0; i < 15; i++) {
			Input.SetTouches(finger(0, 200, 300, TouchPhase.Stationary));
			Engine.Step(Host.step);
		}
		Transform gauge = c.mainPanel.transform.GetChild(0);
		Assert.Equal(new Vector3(200, 300, 0), gauge.position);
		Assert.InRange(gauge.GetChild(0).GetComponent<Image>().fillAmount, 0.4f, 0.6f);
		Assert.Equal(TouchingTimeCounter.Status.Checking, c.nowStatus);
		// stop removes the gauge on the next frame and returns to Standby without completing.
		c.stop();
		Engine.Step(Host.step);
		Assert.Equal(0, c.mainPanel.transform.childCount);
		Assert.Equal(TouchingTimeCounter.Status.Standby, c.nowStatus);
	}

	// ---- ReflectedCameraChecker ----
	[Fact]
	public void ReflectedCameraCheckerTellsWhetherACameraSeesItsObject() {
		ReflectedCameraChecker rcc = open<ReflectedCameraChecker>(typeof(Renderer));
		// A camera at z −10 with no rotation looks along +z towards the origin.
		camera(new Vector3(0, 0, -10), Vector3.zero);
		Host.wait(0.1f);
		// x 100 is far outside the view, (2, 1, 0) is inside it, and z −20 is behind the camera;
		// each wait lets the checker update first.
		rcc.transform.position = new Vector3(100, 0, 0);
		Host.wait(0.1f);
		Assert.False(rcc.isReflected);
		rcc.transform.position = new Vector3(2, 1, 0);
		Host.wait(0.1f);
		Assert.True(rcc.isReflected);
		rcc.transform.position = new Vector3(0, 0, -20);
		Host.wait(0.1f);
		Assert.False(rcc.isReflected);
	}

	// ---- ChangeScalingManu ----
	static AudioMaterial se(string name) { return new AudioMaterial { audioClip = new AudioClip { name = name } }; }
	static ChangeScalingManu menu(ChangeScalingManu.ScaleSizeMode mode) {
		Host.Start(null, "Title");
		UserData.scaleSizeOfCamera = 4.5f;
		Camera cam = camera(new Vector3(0, 10, 0), new Vector3(90, 0, 0));
		cam.orthographic = true;
		GameObject go = make("ScaleMenu", typeof(Image));
		// The menu stays inactive while its fields are set, then is activated so it starts with
		// them in place.
		go.SetActive(false);
		ChangeScalingManu m = go.AddComponent<ChangeScalingManu>();
		m.isActive = true; m.mainCamera = cam.gameObject; m.sizeMin = 3; m.sizeMax = 5; m.scaleMode = mode;
		// Each sound has its own clip name, so the host's "sound" output shows which one played.
		m.popUpSE_Mtr = se("popUp"); m.popDownSE_Mtr = se("popDown"); m.touchSE_Mtr = se("touch"); m.ngSE_Mtr = se("ng");
		go.SetActive(true);
		Host.wait(0.1f);
		return m;
	}

	[Fact]
	public void ChangeScalingZoomsTheCameraWithinItsLimitsAndSavesTheSize() {
		Camera cam = menu(ChangeScalingManu.ScaleSizeMode.Saving).mainCamera.GetComponent<Camera>();
		Assert.Equal(4.5f, cam.orthographicSize);
		// The big button zooms in by lowering the size in 0.5 steps, animated. Right after the tap
		// the size lies between 4.5 and 4, and 0.2 s later it is 4 and saved.
		Assert.Contains("sound touch", Host.Run("tap ScaleMenu touchToBigButton"));
		Assert.InRange(cam.orthographicSize, 4.01f, 4.49f);
		Host.wait(0.2f);
		Assert.Equal(4f, cam.orthographicSize);
		Assert.Equal(4f, UserData.scaleSizeOfCamera);
		Host.Run("tap ScaleMenu touchToBigButton");
		Host.Run("tap ScaleMenu touchToBigButton");
		// From 4 the next taps reach 3.5 and then sizeMin 3; one more would go below 3, so it
		// plays ng instead.
		Assert.Contains("sound ng", Host.Run("tap ScaleMenu touchToBigButton"));
		// The small button raises the size by 0.5, from 3 back to 3.5.
		Host.Run("tap ScaleMenu touchToSmallButton");
		Host.wait(0.3f);
		Assert.Equal(3.5f, cam.orthographicSize);
		Assert.Equal(3.5f, UserData.scaleSizeOfCamera);
		// not saving: the camera's own size, and nothing written
		cam = menu(ChangeScalingManu.ScaleSizeMode.NotSave).mainCamera.GetComponent<Camera>();
		// Here the size is 5, which is sizeMax, so the small button is refused with ng; one big
		// tap brings it to 4.5.
		Assert.Equal(5f, cam.orthographicSize);
		Assert.Contains("sound ng", Host.Run("tap ScaleMenu touchToSmallButton"));
		Host.Run("tap ScaleMenu touchToBigButton");
		Host.wait(0.3f);
		Assert.Equal(4.5f, cam.orthographicSize);
		Assert.Equal(4.5f, UserData.scaleSizeOfCamera);
	}

	[Fact]
	public void ChangeScalingSideButtonSlidesTheMenuOutAndBack() {
		ChangeScalingManu m = menu(ChangeScalingManu.ScaleSizeMode.NotSave);
		m.transform.localPosition = new Vector3(-300, 0, 0);
		// The side button slides the menu out with the popUp sound and switches the button image
		// to sprite 02.
		Assert.Contains("sound popUp", Host.Run("tap ScaleMenu touchSideButton"));
		Assert.Equal("02", m.GetComponent<Image>().sprite.name);
		// A zoom tap while the menu slides leaves the size at 5, unlike the tap in the test above,
		// which starts changing it at once.
		Host.Run("tap ScaleMenu touchToBigButton");
		Assert.Equal(5f, m.mainCamera.GetComponent<Camera>().orthographicSize);
		Host.wait(0.6f);
		// The menu has slid out 90 pixels, to x −210.
		Assert.Equal(-210f, m.transform.localPosition.x, 3);
		// A second tap on the side button slides the menu back to −300, plays popDown and restores
		// sprite 01.
		Assert.Contains("sound popDown", Host.Run("tap ScaleMenu touchSideButton"));
		Host.wait(0.4f);
		Assert.Equal(-300f, m.transform.localPosition.x, 3);
		Assert.Equal("01", m.GetComponent<Image>().sprite.name);
	}
}
