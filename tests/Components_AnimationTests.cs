/*
 * Runs the tween, flip-book, fade, flash, follow and billboard components on objects of a fresh
 * Title scene and checks them against the host's simulated clock. Either `Host.wait` or
 * `Engine.Step(Host.step)` advances time, and the values are then read back from transforms,
 * colours and sprites. The `watch` and `turned` helpers step frame by frame to record what an
 * observer sees, and the comparers allow small float tolerances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ComponentScene;
using autoRun;

// Tweens, flip-books, fades and followers, attached to objects of a loaded scene (Title: only the persistent object)
// and run on the host's simulated clock.
public class Components_AnimationTests {
	static void near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) {
		Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + ", was " + actual);
	}
	static void same(Color expected, Color actual) {
		// Both colours are compared as `Vector4`s, so all four channels, alpha included, must
		// match.
		Assert.True((Vector4)expected == (Vector4)actual, "expected " + (Vector4)expected + ", was " + (Vector4)actual);
	}
	static Camera camera(Vector3 position) {
		GameObject go = make("mainCamera", typeof(Camera));
		go.tag = "MainCamera";
		go.transform.position = position;
		return go.GetComponent<Camera>();
	}
	// what an observer sees, frame by frame, without repeats
	static List<string> watch(Func<string> seen, float seconds) {
		var list = new List<string> { seen() };
		// Runs `seconds / Host.step` frames, rounded. Only consecutive repeats are dropped, so a
		// value that comes back later is listed again; this lets loops show as a,b,c,a.
		for (int i = 0; i < Math.Round(seconds / Host.step); i++) {
			Engine.Step(Host.step);
			if (seen() != list[list.Count - 1]) list.Add(seen());
		}
		return list;
	}

	// ---- UIAnimationScript ----
	[Fact]
	public void UIAnimationMovesAfterItsDelayAndStopsAtTheEnd() {
		UIAnimationScript anim = open<UIAnimationScript>(typeof(Image));
		anim.changePositionWithDelay(90, 30, 0.6f, 0.3f);
		Host.wait(0.3f);
		near(Vector3.zero, anim.transform.localPosition);
		Host.wait(0.3f);
		// With the motion still at zero at 0.3 s, x lies between 30 and 60 at 0.6 s and reaches
		// (90,30) by 1.1 s.
		Assert.InRange(anim.transform.localPosition.x, 30f, 60f);
		Host.wait(0.5f);
		near(new Vector3(90, 30, 0), anim.transform.localPosition);
	}

	[Fact]
	public void UIAnimationLoopsTheScaleFromItsStartUntilStopped() {
		UIAnimationScript anim = open<UIAnimationScript>(typeof(Image));
		anim.loopChangeScale(2, 2, 0.3f);
		Host.wait(0.45f);
		float x = anim.transform.localScale.x;
		Assert.InRange(x, 1.2f, 1.8f);
		anim.stopChangeScale();
		Host.wait(0.5f);
		// After the stop, the scale must hold exactly where it was, not snap back to its start or
		// on to its end.
		Assert.Equal(x, anim.transform.localScale.x);
	}

	[Fact]
	public void UIAnimationTurnsATextsColour() {
		UIAnimationScript anim = open<UIAnimationScript>(typeof(Text));
		anim.changeColor(new Color(1, 0, 0, 1), 0.3f);
		Host.wait(0.15f);
		Assert.InRange(anim.GetComponent<Text>().color.g, 0.2f, 0.8f);
		Host.wait(0.3f);
		same(new Color(1, 0, 0, 1), anim.GetComponent<Text>().color);
	}

	[Fact]
	public void UIAnimationFadedOutHidesTheImageAndFadedInShowsIt() {
		UIAnimationScript anim = open<UIAnimationScript>(typeof(Image));
		Image image = anim.GetComponent<Image>();
		anim.changeAlpha(0, 0.25f);
		Host.wait(0.5f);
		Assert.Equal(0f, image.color.a);
		Assert.False(image.enabled);
		anim.changeAlpha(1, 0.3f);
		// Fading in turns the `Image` back on at once, before any alpha has changed.
		Assert.True(image.enabled);
		Host.wait(0.5f);
		Assert.Equal(1f, image.color.a, 3);
	}

	[Fact]
	public void UIAnimationRoundTripGoesThereAndBackOnce() {
		UIAnimationScript anim = open<UIAnimationScript>(typeof(Image));
		anim.roundTripChangePosition(100, 0, 0.3f);
		Host.wait(0.35f);
		// At 0.35 s the object is near the far end; by 0.85 s it is back at zero, and it stays
		// there, so the trip runs only once.
		Assert.InRange(anim.transform.localPosition.x, 60f, 101f);
		Host.wait(0.5f);
		near(Vector3.zero, anim.transform.localPosition);
		Host.wait(0.5f);
		near(Vector3.zero, anim.transform.localPosition);
	}

	[Fact]
	public void UIAnimationLoopRoundTripKeepsFadingOutAndIn() {
		UIAnimationScript anim = open<UIAnimationScript>(typeof(Image));
		Image image = anim.GetComponent<Image>();
		anim.loopRoundTripChangeAlpha(0, 0.3f);
		int lows = 0;
		bool low = false;
		for (int i = 0; i < 66; i++) {
			Engine.Step(Host.step);
			// Counts only the frames where alpha first drops under 0.1, so each dip counts once.
			// In 66 frames there must be at least three dips, and the `Image` stays enabled,
			// unlike after a one-shot fade to 0.
			if (image.color.a < 0.1f && !low) lows++;
			low = image.color.a < 0.1f;
		}
		Assert.True(lows >= 3, "faded out " + lows + " times");
		Assert.True(image.enabled);
	}

	[Fact]
	public void UIAnimationLoopRoundTripKeepsToItsEnds() {
		UIAnimationScript anim = open<UIAnimationScript>(typeof(Image));
		Image image = anim.GetComponent<Image>();
		anim.loopRoundTripChangePosition(90, 0, 0.25f);
		anim.loopRoundTripChangeScale(2, 2, 0.25f);
		anim.loopRoundTripChangeAlpha(0, 0.25f);
		// All three loops run on one object at once, and every frame each value must stay within
		// its two ends, with 0.01 of slack.
		for (int i = 0; i < 90; i++) {
			Engine.Step(Host.step);
			Assert.InRange(anim.transform.localPosition.x, -0.01f, 90.01f);
			Assert.InRange(anim.transform.localScale.x, 0.99f, 2.01f);
			Assert.InRange(image.color.a, -0.01f, 1.01f);
		}
	}

	// ---- UIEffectMaker01 ----
	[Fact]
	public void UIEffectBurstsAtThePointFadesAndRemovesItself() {
		Host.Start(null, "Title");
		GameObject panel = make("Panel", typeof(Image));
		UIEffectMaker01.play(panel, new Vector2(320, 568));
		GameObject burst = panel.transform.GetChild(0).gameObject;
		// The burst is placed at the given point as its world position.
		Assert.Equal(new Vector3(320, 568, 0), burst.transform.position);
		Host.wait(0.4f);
		Transform piece = burst.transform.Find("Effect02");
		// By 0.4 s, the piece `Effect02` has moved left and up. It is fully transparent by 0.7 s,
		// and by 0.9 s the whole burst is destroyed and the panel is empty.
		Assert.True(piece.localPosition.x < -20 && piece.localPosition.y > 18, "moved to " + piece.localPosition);
		Host.wait(0.3f);
		Assert.Equal(0f, piece.GetComponent<Image>().color.a, 3);
		Host.wait(0.2f);
		Assert.True(burst == null);
		Assert.Equal(0, panel.transform.childCount);
	}

	// ---- UISpriteAnimationScript ----
	static UISpriteAnimationScript flipBook() {
		UISpriteAnimationScript book = open<UISpriteAnimationScript>(typeof(Image));
		foreach (string n in new[] { "a", "b", "c" }) book.addFrameSprite(new Sprite { name = n });
		return book;
	}
	static string shown(UISpriteAnimationScript book) { Sprite s = book.GetComponent<Image>().sprite; return s == null ? "none" : s.name; }

	[Fact]
	public void FlipBookShowsEachFrameOnceThenClears() {
		UISpriteAnimationScript book = flipBook();
		book.startAnimation(0.1f);
		// Each frame is shown once, after which the sprite is cleared, which `shown` reports as
		// "none".
		Assert.Equal(new[] { "a", "b", "c", "none" }, watch(() => shown(book), 1f));
		Assert.False(book.isPlaying);
	}

	[Fact]
	public void FlipBookLoopsAndRoundTrips() {
		UISpriteAnimationScript book = flipBook();
		book.startLoopAnimation(0.1f);
		Assert.Equal(new[] { "a", "b", "c", "a", "b", "c", "a" }, watch(() => shown(book), 0.95f).GetRange(0, 7));
		// The loop is stopped before the round-trip loop starts. The round trip turns back at the
		// ends without repeating them: a,b,c,b,a,b,c.
		book.stopAnimation(false);
		book.startRoundTripLoopAnimation(0.1f);
		Assert.Equal(new[] { "a", "b", "c", "b", "a", "b", "c" }, watch(() => shown(book), 0.95f).GetRange(0, 7));
	}

	// ---- FadeKit ----
	[Fact]
	public void FadeKitFadesOutAfterItsDelayThenHidesTheObject() {
		Image image = open<Image>();
		// The alpha is unchanged at 0.1 s, in between at 0.25 s, and 0 by 0.45 s. By then the
		// object is inactive and the `FadeKit` has removed itself.
		FadeKit.AlphaTo(image.gameObject, 0, 0.25f, 0.1f, false);
		Host.wait(0.1f);
		Assert.Equal(1f, image.color.a);
		Host.wait(0.15f);
		Assert.InRange(image.color.a, 0.2f, 0.8f);
		Host.wait(0.2f);
		Assert.Equal(0f, image.color.a);
		Assert.False(image.gameObject.activeSelf);
		Assert.Null(image.GetComponent<FadeKit>());
		// and fades in from a given alpha, showing it again
		FadeKit.AlphaFrom(image.gameObject, 1, 0.3f, 0);
		Assert.True(image.gameObject.activeSelf);
		Assert.Equal(1f, image.color.a);
		Host.wait(0.5f);
		Assert.Equal(0f, image.color.a, 3);
	}

	[Fact]
	public void FadeKitColoursARenderersOwnMaterial() {
		Renderer renderer = open<Renderer>();
		GameObject twin = make("Twin", typeof(Renderer));
		FadeKit.ColorTo(renderer.gameObject, new Color(0, 0, 1, 1), 0.3f, 0, false);
		Host.wait(0.5f);
		same(new Color(0, 0, 1, 1), renderer.material.color);
		// A second object with its own `Renderer` keeps white, so the colour goes to that one
		// renderer's material only.
		same(Color.white, twin.GetComponent<Renderer>().material.color);
		Assert.Null(renderer.GetComponent<FadeKit>());
	}

	[Fact]
	public void FadeKitLoopsPausesPlaysAndEndsTheLoop() {
		Text text = open<Text>();
		FadeKit.LoopAlphaTo(text.gameObject, 0, 0.3f, 0, true);
		Host.wait(0.45f);
		float a = text.color.a;
		Assert.InRange(a, 0.2f, 0.8f);
		FadeKit.pause(text.gameObject);
		Host.wait(0.5f);
		// While paused, alpha holds exactly; after `play` it moves again. `stopLoop` lets the fade
		// end at one of its ends, alpha under 0.01 or over 0.99, and then removes the component.
		Assert.Equal(a, text.color.a);
		FadeKit.play(text.gameObject);
		Host.wait(0.3f);
		Assert.NotEqual(a, text.color.a);
		FadeKit.stopLoop(text.gameObject);
		Host.wait(0.7f);
		Assert.Null(text.GetComponent<FadeKit>());
		float end = text.color.a;
		Assert.True(end < 0.01f || end > 0.99f, "ended at " + end);
	}

	[Fact]
	public void FadeKitStoppedPutsBackTheStartColour() {
		Image image = open<Image>();
		FadeKit.ColorTo(image.gameObject, Color.black, 1f, 0, true);
		Host.wait(0.5f);
		Assert.InRange(image.color.r, 0.3f, 0.7f);
		FadeKit.stop(image.gameObject);
		Host.wait(0.1f);
		// Stopped halfway towards black, the colour goes back to white, the colour it had before
		// the fade began.
		same(Color.white, image.color);
		Assert.Null(image.GetComponent<FadeKit>());
	}

	// ---- FlashingKit ----
	static string alpha(Graphic g) { return g.gameObject.activeSelf ? g.color.a.ToString("0.#") : "hidden"; }

	[Fact]
	public void FlashingKitBlinksItsNumberOfTimesThenHides() {
		Image image = open<Image>();
		FlashingKit.setFlashing(image.gameObject, 1, 0.2f, 0.2f, 0, 2, true);
		// Two blinks, each 1 then 0, and then the object is hidden.
		Assert.Equal(new[] { "1", "0", "1", "0", "hidden" }, watch(() => alpha(image), 1.2f));
	}

	[Fact]
	public void FlashingKitLoopsUntilStoppedAndHoldsWhilePaused() {
		Text text = open<Text>();
		FlashingKit.setFlashingLoop(text.gameObject, 0.8f, 0.1f, 0.1f, 0, true);
		Assert.True(watch(() => alpha(text), 1f).Count >= 6);
		FlashingKit.pause(text.gameObject);
		// `Assert.Single` means no change at all was seen during the 0.5 s pause.
		Assert.Single(watch(() => alpha(text), 0.5f));
		FlashingKit.play(text.gameObject);
		Assert.True(watch(() => alpha(text), 0.5f).Count >= 3);
		FlashingKit.stop(text.gameObject);
		Assert.False(text.gameObject.activeSelf);
	}

	[Fact]
	public void FlashingKitLeavesAnObjectWithNothingToShow() {
		Host.Start(null, "Title");
		GameObject empty = make("Empty");
		// An object with no graphic to flash: within 0.1 s the `FlashingKit` is expected to remove
		// itself.
		FlashingKit.setFlashing(empty, 1, 0.2f, 0.2f, 0, 2, false);
		Host.wait(0.1f);
		Assert.Null(empty.GetComponent<FlashingKit>());
	}

	[Fact]
	public void FlashingKitFadeOutBlinkFadesEachTime() {
		Image image = open<Image>();
		FlashingKit.setFadeOutFlashing(image.gameObject, 1, 0.1f, 0.3f, 0.1f, 0, 1, false);
		List<string> seen = watch(() => alpha(image), 1f);
		Assert.Equal("1", seen[0]);
		// At least one value between 0 and 1 shows that the alpha fades rather than jumps. It ends
		// at 0 with the object still active.
		Assert.Contains(seen, a => a != "0" && a != "1" && a != "hidden");
		Assert.Equal("0", seen[seen.Count - 1]);
		Assert.True(image.gameObject.activeSelf);
	}

	// ---- EndlessRoller ----
	static float turned(Transform t, float seconds) {
		float total = 0, before = t.localEulerAngles.z;
		for (int i = 0; i < Math.Round(seconds / Host.step); i++) {
			Engine.Step(Host.step);
			// The change in z is wrapped into the range from -180 to 180, so crossing 0/360 counts
			// as a small step. For example, from 350 to 10 gives (10-350+540)%360-180 = 20.
			float d = (t.localEulerAngles.z - before + 540) % 360 - 180;
			// The product is negative only when a step goes against the direction turned so far.
			Assert.True(d * total >= 0, "turned back");
			total += d;
			before = t.localEulerAngles.z;
		}
		return total;
	}

	[Fact]
	public void EndlessRollerTurnsOneWayWithoutEnd() {
		EndlessRoller right = open<EndlessRoller>();
		right.oneRotationTime = 0.6f;
		// At 0.6 s a turn, 2 s gives about 3.3 turns, close to 1200°. Turning right lowers z, so
		// the total must be below -720; turning left must be above 720.
		Assert.True(turned(right.transform, 2f) < -720);
		EndlessRoller left = open<EndlessRoller>();
		left.oneRotationTime = 0.6f;
		left.isTurnToRight = false;
		Assert.True(turned(left.transform, 2f) > 720);
	}

	// ---- AutoFollow01Script / AutoFollow02Script ----
	[Fact]
	public void AutoFollow01KeepsItsOffsetFromTheTargetUntilStopped() {
		AutoFollow01Script follow = open<AutoFollow01Script>();
		GameObject target = make("Target");
		follow.targetObject = target;
		follow.addSpace_x = 1; follow.addSpace_y = 2; follow.addSpace_z = 3;
		target.transform.position = new Vector3(5, 5, 5);
		Host.wait(0.1f);
		// The follower sits at the target's position plus its offsets: (5,5,5) + (1,2,3).
		Assert.Equal(new Vector3(6, 7, 8), follow.transform.position);
		follow.stop();
		target.transform.position = Vector3.zero;
		Host.wait(0.1f);
		Assert.Equal(new Vector3(6, 7, 8), follow.transform.position);
		follow.targetObject = follow.gameObject;
		follow.play();
		// With itself as target, `play` leaves the follower inactive.
		Assert.False(follow.isActive);
	}

	[Fact]
	public void AutoFollow02StaysBeyondTheTargetAsSeenFromTheCamera() {
		AutoFollow02Script follow = open<AutoFollow02Script>();
		camera(new Vector3(0, 0, -10));
		GameObject target = make("Target");
		follow.targetObject = target;
		follow.addSpacePx = 2;
		Host.wait(0.1f);
		target.transform.position = new Vector3(0, 0, 5);
		Host.wait(0.1f);
		// The camera is at z -10 and the target at (0,0,5), so the follower sits 2 further along
		// the line from the camera, at z 7. With the target at (15,0,-10) that line runs along x,
		// giving (17,0,-10).
		near(new Vector3(0, 0, 7), follow.transform.position);
		target.transform.position = new Vector3(15, 0, -10);
		Host.wait(0.1f);
		near(new Vector3(17, 0, -10), follow.transform.position);
	}

	// ---- BillboardScript ----
	[Fact]
	public void BillboardFacesTheMainCamera() {
		BillboardScript board = open<BillboardScript>();
		Camera cam = camera(Vector3.zero);
		board.transform.position = new Vector3(0, 0, 10);
		Host.wait(0.1f);
		// The board's forward vector points from the board towards the camera: from (0,0,10) to
		// the origin gives (0,0,-1), and with the camera at (10,0,10) it gives (1,0,0).
		near(new Vector3(0, 0, -1), board.transform.forward);
		cam.transform.position = new Vector3(10, 0, 10);
		Host.wait(0.1f);
		near(new Vector3(1, 0, 0), board.transform.forward);
		// upright: the camera's height is ignored
		board.isNotChangeRotation_Y = true;
		cam.transform.position = new Vector3(0, 30, 0);
		Host.wait(0.1f);
		near(new Vector3(0, 0, -1), board.transform.forward);
	}
}
